// Stand-in for the data-analysis core libraries (outside code): runs independent tasks on the machine's processors and collects their results in order.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Agilent.MassSpectrometry.DataAnalysis.MassHunter
{
    public static class ParallelMachine<T>
    {
        public interface ITask
        {
            T Run();
        }

        public static IList<T> CalculateResult(IList<ITask> tasks)
        {
            var results = new T[tasks.Count];
            Parallel.For(0, tasks.Count, i => results[i] = tasks[i].Run());
            return results;
        }
    }
}
