/// <summary>
/// An undoable action run through the UndoManager.
/// </summary>
public interface ICommand {

    void Execute();

    void Undo();

}
