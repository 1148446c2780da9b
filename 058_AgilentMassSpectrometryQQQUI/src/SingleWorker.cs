using System;
using System.Threading;


namespace Agilent.MassSpectrometry.QQQ.UI
{
    /// <summary>
    /// SingleWorker
    /// This is a singleton class.  Its one instance is created
    /// internally in here as a private instance.  You will
    /// need to add a job to it by using the method AddJob() to have work
    /// done.  Take a look at the Job class.
    /// </summary>
    class SingleWorker
    {
        /// <summary>
        /// Built once by the static constructor; the runtime guarantees thread-safe initialization.
        /// </summary>
        private static readonly SingleWorker instance;

        /// <summary>
        /// Constructor to initialize instance;
        /// </summary>
        static SingleWorker()                           
        {
            instance = new SingleWorker(); 
        }       // end of SingleWorker constructor

        /// <summary>
        /// Private constructor
        /// </summary>
        private SingleWorker()
        {

        }


        /// <summary>
        /// Property to retrieve an instance of SingleWorker
        /// </summary>
        public static SingleWorker Instance
        {
            get
            {
                return instance;
            }
        }

        
        /// <summary>
        /// This is to add a job to the single worker thread.
        /// </summary>
        /// <param name="job">Job to add.</param>
        /// <returns>
        ///     True if job has been completed successfully.
        ///     Otherwise, false if job has not been completed successfully.
        ///  or
        ///     Unknown state if job is cancelled or closed correctly.
        /// 
        /// </returns>
        public bool AddJob(Job job)
        {
            // Validate the job first.
            if (job.Validate() == false)
            {
                // A job that fails validation is never queued and its dialog is never shown.
                return false;
            }

            // Ok, looks like the job is good.  Go ahead and queue it.
            ThreadPool.QueueUserWorkItem(new WaitCallback(JobThreadProc), job);

            // wait here and return the result
            return job.Wait();
        }

        /// <summary>
        /// This is to add a job to the single worker thread.
        /// This add job will not wait for the job to complete.  This is a
        /// fire and forget type of worker.
        /// </summary>
        /// <param name="job">Job to add.</param>
        /// <returns>
        ///     True if job has been queued.
        ///     Otherwise, false if the job has not passed validation.
        /// </returns>
        public bool AddJobNoWait(Job job)
        {
            // Validate the job first.
            if (job.Validate() == false)
            {
                return false;
            }

            // Ok, looks like the job is good.  Go ahead and queue it.
            ThreadPool.QueueUserWorkItem(new WaitCallback(JobThreadProc), job);

            // The caller is not told the result; Finished still sets the dialog result and writes
            // the log.
            return true;
        }

        /// <summary>
        /// The proc for the  worker thread
        /// This calls the Job object's Execute and fires the Finished when
        /// the Execute method is done.
        /// </summary>
        /// <param name="data">
        ///     Job object passed to the worker thread.
        /// </param>
        public void JobThreadProc(Object data)
        {
            Job job = (Job)data;

            // An exception from Execute counts as an unsuccessful job, so Finished still runs and a
            // waiting dialog is closed.
            bool bResult = false;
            try
            {
                bResult = job.Execute();
            }
            catch (Exception)
            {
                bResult = false;
            }
            job.Finished(bResult);

        }       // end of JobThreadProc        

    }       // end of SingleWorker class
}
