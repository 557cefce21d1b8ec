/*
 * Runs work on the thread pool and blocks the caller until it finishes, rethrowing the first inner
 * exception instead of the AggregateException wrapper.
 */
using System;
using System.Threading.Tasks;
namespace SelviRo.Core
{
  public class TaskWrapper
  {
    public static void Run(Func<Task> function)
    {
      try
      {
        Task.Run(function).Wait();
      }
      catch (AggregateException ex)
      {
        throw ex.InnerException;
      }
    }

    public static void Run(Action action)
    {
      try
      {
        Task.Run(action).Wait();
      }
      catch (AggregateException ex)
      {
        throw ex.InnerException;
      }
    }
  }
}
