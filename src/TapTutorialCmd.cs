/// <summary>
/// Opens the tap hint through the receiver's ShowTap.
/// </summary>
public class TapTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public TapTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.ShowTap();
    }
}
