// Stand-in for Prism's Prism.Behaviors.EventToCommandBehavior: runs a command when an event of the control it is
// attached to fires (XAML xmlns "http://prismlibrary.com").
using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism.Behaviors")]

namespace Prism.Behaviors
{
    /// <summary>
    /// Subscribes through reflection to the host control's event named by EventName, and subscribes
    /// again whenever that name changes. It keeps its binding context equal to the host's, so
    /// Command can bind to the view model. On each event it runs Command with a parameter, if
    /// CanExecute allows.
    /// </summary>
    public class EventToCommandBehavior : Behavior<VisualElement>
    {
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior), null,
                propertyChanged: (bindable, oldValue, newValue) => ((EventToCommandBehavior)bindable).Subscribe());

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EventToCommandBehavior));

        public static readonly BindableProperty EventArgsConverterProperty =
            BindableProperty.Create(nameof(EventArgsConverter), typeof(IValueConverter), typeof(EventToCommandBehavior));

        private static readonly MethodInfo s_onEvent =
            typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent));

        private VisualElement _host;
        private EventInfo _event;
        private Delegate _handler;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        /// <summary>Passed to the command when set; otherwise the converted event args are.</summary>
        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public IValueConverter EventArgsConverter
        {
            get => (IValueConverter)GetValue(EventArgsConverterProperty);
            set => SetValue(EventArgsConverterProperty, value);
        }

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);
            _host = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnHostBindingContextChanged;
            Subscribe();
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            Unsubscribe();
            bindable.BindingContextChanged -= OnHostBindingContextChanged;
            _host = null;
            base.OnDetachingFrom(bindable);
        }

        private void OnHostBindingContextChanged(object sender, EventArgs e) => BindingContext = _host?.BindingContext;

        private void Subscribe()
        {
            Unsubscribe();
            if (_host == null || string.IsNullOrEmpty(EventName))
            {
                return;
            }

            _event = _host.GetType().GetRuntimeEvent(EventName)
                ?? throw new ArgumentException($"{_host.GetType().Name} has no event named '{EventName}'.");
            _handler = s_onEvent.CreateDelegate(_event.EventHandlerType, this);
            _event.AddEventHandler(_host, _handler);
        }

        private void Unsubscribe()
        {
            if (_event != null && _host != null)
            {
                _event.RemoveEventHandler(_host, _handler);
            }

            _event = null;
            _handler = null;
        }

        private void OnEvent(object sender, EventArgs eventArgs)
        {
            var command = Command;
            if (command == null)
            {
                return;
            }

            // Prism also offers EventArgsParameterPath and EventArgsConverterParameter, which this
            // stub lacks, so the converter here always gets a null parameter.
            var parameter = IsSet(CommandParameterProperty) ? CommandParameter
                : EventArgsConverter != null ? EventArgsConverter.Convert(eventArgs, typeof(object), null, CultureInfo.CurrentUICulture)
                : eventArgs;
            if (command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }
    }
}
