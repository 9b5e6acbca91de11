// ReSharper disable CheckNamespace
public class Test : BetterMonoBehaviourSingleton<ArrowPointer>
    // ReSharper restore CheckNamespace
{
}
