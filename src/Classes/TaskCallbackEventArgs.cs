/*
 * Carries a worker's parameter and the callback to run on its result to an event handler; both are
 * set only in the constructor.
 */
namespace WellaFen.RennoVik.Classes
{
    using System;

    internal class TaskCallbackEventArgs : EventArgs
    {
        public TaskCallbackEventArgs(object workerParam, TaskWaitCallback processResultCallback)
        {
            this.WorkerParam = workerParam;
            this.Execute = processResultCallback;
        }

        public object WorkerParam { get; private set; }
        public TaskWaitCallback Execute { get; private set; }
    }
}
