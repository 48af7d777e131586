// Stand-in for UniTask's Cysharp.Threading.Tasks.Linq namespace: the game imports it but calls none of its operators.
namespace Cysharp.Threading.Tasks.Linq
{
    internal static class UniTaskAsyncEnumerable
    {
    }
}
