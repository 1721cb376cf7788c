// Stands in for the Facebook SDK's graph call result (Facebook.Unity.IGraphResult).
using System.Collections.Generic;

namespace Facebook.Unity
{
    /// <summary>What the game reads of a graph call's answer: its error text and the parsed answer.</summary>
    public interface IGraphResult
    {
        bool Cancelled { get; }

        string Error { get; }

        IDictionary<string, object> ResultDictionary { get; }
    }
}
