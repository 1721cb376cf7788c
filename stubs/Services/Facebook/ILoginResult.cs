// Stands in for the Facebook SDK's log-in result (Facebook.Unity.ILoginResult).
namespace Facebook.Unity
{
    /// <summary>What the game reads of a log-in result: whether it was cancelled, and its error text.</summary>
    public interface ILoginResult
    {
        bool Cancelled { get; }

        string Error { get; }
    }
}
