// Stand-in for UniRx's Unit: the value of a stream that carries no data.
namespace UniRx
{
    public struct Unit
    {
        public static Unit Default => default;

        public override string ToString() => "()";
    }
}
