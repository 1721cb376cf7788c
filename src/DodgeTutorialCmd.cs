/// <summary>
/// Opens the dodge hint through the receiver's ShowDodge.
/// </summary>
public class DodgeTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public DodgeTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.ShowDodge();
    }
}
