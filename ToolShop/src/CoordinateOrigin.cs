/// <summary>
/// Where the machine's zero lies on the sheet. PostProcessorForm tells the two families apart by
/// parity: AAA, BAA, AAB, ABA and AAC are even, BAB, ABB, CAB, BCB and BBC odd.
/// </summary>
public enum CoordinateOrigin
{
    AAA = 0,
    BAB = 1,
    BAA = 2,
    ABB = 3,
    AAB = 4,
    CAB = 5,
    ABA = 6,
    BCB = 7,
    AAC = 8,
    BBC = 9
}
