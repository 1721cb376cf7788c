/// <summary>
/// Holds one command and runs it when asked, so the caller does not need to know what the
/// command does.
/// </summary>
public class CommandInvoker
{
    private ICommand _command;

    /// <summary>
    /// Replaces the held command; the last one set is the one Run executes.
    /// </summary>
    public void SetCommand(ICommand command)
    {
        _command = command;
    }

    /// <summary>
    /// Executes the held command. With no command set (TutorialController can hand over null)
    /// nothing runs.
    /// </summary>
    public void Run()
    {
        if (_command == null)
            return;
        _command.Execute();
    }
}
