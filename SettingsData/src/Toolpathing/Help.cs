namespace SettingsData.Toolpathing
{
    /// <summary>
    /// Property grid help texts of the lead-in parameters.
    /// </summary>
    internal static class Help
    {
        public const string COMP_leadinLength = "Length of the lead-in (or lead-out) move onto (or off) the cut path.";
        public const string COMP_leadinAngle = "Angle of the lead-in (or lead-out) move relative to the cut path.";
    }
}
