/*
 * Declares a save format holding settings that it applies to a database.
 */
namespace ArtDataSet.SaveFileTypes
{
    public interface ISaveDatabaseFormat
    {
        SaveDatabaseSettings_1_5_0 Settings { get; set; }
        void UpdateDatabase(ArtTSDataBase target);
    }
}
