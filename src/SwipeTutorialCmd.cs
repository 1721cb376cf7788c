/// <summary>
/// Opens the swipe hint through the receiver's ShowSwipe.
/// </summary>
public class SwipeTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public SwipeTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.ShowSwipe();
    }
}
