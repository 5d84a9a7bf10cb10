using System;
using System.Collections.Generic;

namespace Organizer.Services
{
    /// <summary>
    /// Holds the services that the App registers at start, one for each service type.
    /// </summary>
    public static class ServiceLocator
    {
        private static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public static void RegisterService<T>(T service)
        {
            services[typeof(T)] = service;
        }

        /// <summary>
        /// Returns the service registered for T, or null where there is none.
        /// </summary>
        public static T GetService<T>() where T : class
        {
            object service;
            services.TryGetValue(typeof(T), out service);
            return service as T;
        }
    }
}
