/*
 * Label that carries Command and CommandParameter as bindable properties. It forwards them to a
 * tap gesture recognizer it adds to itself, so a tap runs the label's Command with its parameter.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace SelviRo.Core.Controls
{
    /// <summary>
    /// Label that runs its Command when tapped.
    /// </summary>
    public class TappableLabel : Label
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(
            nameof(Command), typeof(ICommand), typeof(TappableLabel));

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(
            nameof(CommandParameter), typeof(object), typeof(TappableLabel));

        public TappableLabel()
        {
            var tap = new TapGestureRecognizer();
            // Using this label as the binding source makes the recognizer follow later changes to
            // Command, including those made by subclass constructors, and ignore the label's
            // binding context.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(Command), source: this));
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(nameof(CommandParameter), source: this));
            GestureRecognizers.Add(tap);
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
    }
}
