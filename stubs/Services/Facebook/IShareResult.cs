// Stands in for the Facebook SDK's share result (Facebook.Unity.IShareResult).
namespace Facebook.Unity
{
    /// <summary>What src/ reads of a share result: whether it was cancelled, and its error text.</summary>
    public interface IShareResult
    {
        bool Cancelled { get; }

        string Error { get; }
    }
}
