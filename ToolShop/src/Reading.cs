/// <summary>
/// Totals gathered for one tool over a nest: a count (timestamp) and four running values.
/// </summary>
public sealed class Reading
{
    private int timestamp;
    private double firstValue;
    private double secondValue;
    private double thirdValue;
    private double fourthValue;

    public int GetTimestamp() { return timestamp; }
    public void SetTimestamp(int value) { timestamp = value; }
    public double GetFirstValue() { return firstValue; }
    public void SetFirstValue(double value) { firstValue = value; }
    public double GetSecondValue() { return secondValue; }
    public void SetSecondValue(double value) { secondValue = value; }
    public double GetThirdValue() { return thirdValue; }
    public void SetThirdValue(double value) { thirdValue = value; }
    public double GetFourthValue() { return fourthValue; }
    public void SetFourthValue(double value) { fourthValue = value; }
}
