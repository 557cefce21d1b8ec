// Stand-in for the Xamarin.CommunityToolkit package (not served by the registry): runs a bound command when
// the attached view raises the named event.
using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Behaviors
{
    public class EventToCommandBehavior : Behavior<VisualElement>
    {
        public static readonly BindableProperty EventNameProperty = BindableProperty.Create(
            nameof(EventName), typeof(string), typeof(EventToCommandBehavior),
            propertyChanged: (b, o, n) => ((EventToCommandBehavior)b).Subscribe());

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EventToCommandBehavior));

        public static readonly BindableProperty EventArgsConverterProperty =
            BindableProperty.Create(nameof(EventArgsConverter), typeof(IValueConverter), typeof(EventToCommandBehavior));

        static readonly MethodInfo HandlerMethod =
            typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent));

        VisualElement _view;
        EventInfo _event;
        Delegate _handler;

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
            _view = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnViewBindingContextChanged;
            Subscribe();
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            Unsubscribe();
            bindable.BindingContextChanged -= OnViewBindingContextChanged;
            _view = null;
            base.OnDetachingFrom(bindable);
        }

        void OnViewBindingContextChanged(object sender, EventArgs e) => BindingContext = _view?.BindingContext;

        void Subscribe()
        {
            Unsubscribe();
            if (_view == null || string.IsNullOrEmpty(EventName))
                return;
            _event = _view.GetType().GetRuntimeEvent(EventName)
                     ?? throw new ArgumentException($"{_view.GetType().Name} has no event {EventName}");
            _handler = HandlerMethod.CreateDelegate(_event.EventHandlerType, this);
            _event.AddEventHandler(_view, _handler);
        }

        void Unsubscribe()
        {
            if (_event != null && _view != null)
                _event.RemoveEventHandler(_view, _handler);
            _event = null;
            _handler = null;
        }

        void OnEvent(object sender, EventArgs eventArgs)
        {
            var command = Command;
            if (command == null)
                return;
            // If the converter returns null, the command receives null here. The toolkit instead
            // falls back to passing the raw event args.
            var parameter = CommandParameter
                            ?? (EventArgsConverter != null
                                ? EventArgsConverter.Convert(eventArgs, typeof(object), null, CultureInfo.CurrentUICulture)
                                : eventArgs);
            if (command.CanExecute(parameter))
                command.Execute(parameter);
        }
    }
}
