using SelviRo.Core.Utility;
using Prism.Navigation;

namespace SelviRo.Core.Extensions
{
    /// <summary>
    /// Convenience methods for marshalling data between view models using the
    /// NavigationParameters collection.
    /// </summary>
    public static class VELBERELNavigationParametersExtension
    {
        /// <summary>
        /// Single shared key, so one data object travels per parameter collection.
        /// </summary>
        private const string Data = "DATA";

        /// <summary>
        /// Gets strong-typed data from the collection.
        /// </summary>
        /// <returns>The data.</returns>
        /// <param name="parameters">Parameters.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public static T GetData<T>(this INavigationParameters parameters)
            where T : class
        {
            // Returns null when the key is absent, the value counts as null or empty, or it is not
            // a T.
            return parameters.ContainsKey(Data) && !parameters[Data].NullOrEmpty() && parameters[Data] is T ?
                parameters[Data] as T : default;
        }

        /// <summary>
        /// Sets and object as data in the collection.
        /// </summary>
        /// <param name="parameters">Parameters.</param>
        /// <param name="data">Any object.</param>
        public static INavigationParameters SetData(this INavigationParameters parameters, object data)
        {
            // Add throws if data was already set on this collection.
            parameters.Add(Data, data);
            return parameters;
        }
    }
}
