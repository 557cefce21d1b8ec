// Stand-in for Prism's Prism.AppModel: a page or view model on screen is told when the app goes to sleep or resumes.
namespace Prism.AppModel
{
    public interface IApplicationLifecycleAware
    {
        void OnResume();

        void OnSleep();
    }
}
