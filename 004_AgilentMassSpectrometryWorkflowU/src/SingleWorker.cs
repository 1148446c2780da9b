/*
 * Runs jobs on thread-pool threads through one shared instance created in the static constructor.
 * AddJob and AddJobNoWait both reject a job whose Validate returns false before queueing it. The
 * pool thread then runs JobThreadProc for the job.
 */
using System.Threading;

namespace Agilent.MassSpectrometry.Workflow.Utility
{
    public class SingleWorker
    {
        private static readonly SingleWorker instance;

        static SingleWorker()
        {
            instance = new SingleWorker();
        }

        /// <summary>
        /// The private constructor keeps Instance as the only instance.
        /// </summary>
        private SingleWorker()
        {
        }

        public static SingleWorker Instance
        {
            get
            {
                return instance;
            }
        }

        public bool AddJob(Job job)
        {
            if (!job.Validate())
            {
                return false;
            }
            ThreadPool.QueueUserWorkItem(new WaitCallback(JobThreadProc), job);
            // Returns whatever the job's Wait reports, unlike AddJobNoWait, which returns true as
            // soon as the job is queued.
            return job.Wait();
        }

        public bool AddJobNoWait(Job job)
        {
            if (!job.Validate())
            {
                return false;
            }
            ThreadPool.QueueUserWorkItem(new WaitCallback(JobThreadProc), job);
            return true;
        }

        public void JobThreadProc(object data)
        {
            Job job = (Job)data;
            // The result of Execute goes to Finished on the pool thread; an exception from Execute
            // counts as an unsuccessful job, so Finished still runs.
            bool bResult = false;
            try
            {
                bResult = job.Execute();
            }
            catch (System.Exception)
            {
                bResult = false;
            }
            // Finished gets the job itself along with the outcome.
            job.Finished(job, bResult);
        }
    }
}
