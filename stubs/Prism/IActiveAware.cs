// Stand-in for Prism's Prism.IActiveAware: a tab's view model is told when its tab becomes (or stops being) the selected one.
using System;

namespace Prism
{
    public interface IActiveAware
    {
        bool IsActive { get; set; }

        event EventHandler IsActiveChanged;
    }
}
