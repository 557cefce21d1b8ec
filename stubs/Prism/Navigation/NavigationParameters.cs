// Stand-in for Prism's navigation parameters: the key/value bag handed from one page's view model to the next.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Prism.Navigation
{
    public enum NavigationMode
    {
        /// <summary>The page was navigated back to.</summary>
        Back,
        /// <summary>The page was newly created and navigated to.</summary>
        New
    }

    public static class KnownNavigationParameters
    {
        /// <summary>The key under which navigation records how a page was reached.</summary>
        public const string NavigationMode = "__NavigationMode";

        /// <summary>The query key naming the tab to select, e.g. "TabbedItemsPage?selectedTab=DashboardPage".</summary>
        public const string SelectedTab = "selectedTab";
    }

    public interface INavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        void Add(string key, object value);

        bool ContainsKey(string key);

        /// <summary>The value under key, or null when there is none.</summary>
        object this[string key] { get; }

        /// <summary>The value under key converted to T, or default(T) when there is none.</summary>
        T GetValue<T>(string key);

        bool TryGetValue<T>(string key, out T value);
    }

    public class NavigationParameters : INavigationParameters
    {
        private readonly List<KeyValuePair<string, object>> _entries = new List<KeyValuePair<string, object>>();

        public NavigationParameters()
        {
        }

        internal NavigationParameters(IEnumerable<KeyValuePair<string, object>> entries)
        {
            if (entries != null)
            {
                _entries.AddRange(entries);
            }
        }

        public object this[string key] => _entries.FirstOrDefault(e => e.Key == key).Value;

        public void Add(string key, object value) => _entries.Add(new KeyValuePair<string, object>(key, value));

        /// <summary>Replaces every value under key with this one.</summary>
        internal void Set(string key, object value)
        {
            _entries.RemoveAll(e => e.Key == key);
            Add(key, value);
        }

        public bool ContainsKey(string key) => _entries.Any(e => e.Key == key);

        public T GetValue<T>(string key) => TryGetValue(key, out T value) ? value : default;

        public bool TryGetValue<T>(string key, out T value)
        {
            foreach (var entry in _entries)
            {
                if (entry.Key == key)
                {
                    value = Convert<T>(entry.Value, key);
                    return true;
                }
            }

            value = default;
            return false;
        }

        /// <summary>Values of another type are converted where that is a plain conversion, e.g. an int read as a string.</summary>
        private static T Convert<T>(object value, string key)
        {
            if (value == null)
            {
                return default;
            }

            if (value is T typed)
            {
                return typed;
            }

            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            try
            {
                if (target.IsEnum)
                {
                    return (T)(value is string text ? Enum.Parse(target, text, true) : Enum.ToObject(target, value));
                }

                return (T)System.Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException || ex is ArgumentException)
            {
                throw new InvalidCastException($"Navigation parameter '{key}' holds a {value.GetType().Name}, which can't be read as {typeof(T).Name}.", ex);
            }
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public static class NavigationParametersExtensions
    {
        /// <summary>How the page that received these parameters was reached.</summary>
        public static NavigationMode GetNavigationMode(this INavigationParameters parameters)
        {
            if (parameters != null && parameters[KnownNavigationParameters.NavigationMode] is NavigationMode mode)
            {
                return mode;
            }

            throw new ArgumentException("These navigation parameters don't say how the page was reached.", nameof(parameters));
        }
    }
}
