/// <summary>
/// What one recorded undo step changed: the job's database or the worksheets.
/// </summary>
public enum UndoStepKind
{
    Database,
    WorkSheets
}
