namespace WellaFen.RennoVik.Classes
{
    /// <summary>
    /// Processes the result of a worker on the thread that started it.
    /// </summary>
    internal delegate void TaskWaitCallback(object result);
}
