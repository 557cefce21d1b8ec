// Stand-in for the Xamarin.CommunityToolkit package (not served by the registry): commands that run an
// async method; bound as ICommand, they start it and let it finish on its own.
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Xamarin.CommunityToolkit.ObjectModel
{
    public interface IAsyncCommand : ICommand
    {
        Task ExecuteAsync();
    }

    public interface IAsyncCommand<in T> : ICommand
    {
        Task ExecuteAsync(T parameter);
    }

    public class AsyncCommand : IAsyncCommand
    {
        readonly Func<Task> _execute;

        public AsyncCommand(Func<Task> execute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        // It can always run, so its state never changes.
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public Task ExecuteAsync() => _execute();

        // As with an async command handler, a failure surfaces on the UI thread's context.
        public async void Execute(object parameter) => await ExecuteAsync();
    }

    public class AsyncCommand<T> : IAsyncCommand<T>
    {
        readonly Func<T, Task> _execute;

        public AsyncCommand(Func<T, Task> execute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        // It can always run, so its state never changes.
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => parameter == null || parameter is T;

        public Task ExecuteAsync(T parameter) => _execute(parameter);

        public async void Execute(object parameter) => await ExecuteAsync(parameter == null ? default : (T)parameter);
    }
}
