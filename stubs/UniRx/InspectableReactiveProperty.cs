// Stand-in for UniRx's inspectable reactive properties: ReactiveProperty<T> of a fixed type.
namespace UniRx
{
    public class IntReactiveProperty : ReactiveProperty<int>
    {
        public IntReactiveProperty() { }

        public IntReactiveProperty(int initialValue) : base(initialValue) { }
    }

    public class BoolReactiveProperty : ReactiveProperty<bool>
    {
        public BoolReactiveProperty() { }

        public BoolReactiveProperty(bool initialValue) : base(initialValue) { }
    }
}
