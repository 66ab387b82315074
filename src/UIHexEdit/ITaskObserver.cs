namespace WellaFen.RennoVik.UIHexEdit
{
    /// <summary>
    /// A window that follows the current task of a HexEditForm.
    /// </summary>
    internal interface ITaskObserver
    {
        /// <summary>
        /// Called when a task ends, after its result has been applied.
        /// </summary>
        void RefreshContents();

        /// <summary>
        /// Called when the task is cancelled.
        /// </summary>
        void Close();
    }
}
