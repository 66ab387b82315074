namespace WellaFen.RennoVik.Classes
{
    /// <summary>
    /// Boolean with a third state for "not decided yet".
    /// </summary>
    public enum BooleanEx
    {
        Undefined,
        Yes,
        No
    }
}
