/// <summary>
/// Opens the capture hint through the receiver's ShowCapture.
/// </summary>
public class CaptureTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public CaptureTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.ShowCapture();
    }
}
