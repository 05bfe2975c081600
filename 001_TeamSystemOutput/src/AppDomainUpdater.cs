using System;
using System.Reflection;

namespace TeamSystemOutput
{
    /// <summary>
    /// Interface to set AppDomain.BaseDirectory at runtime.
    /// </summary>
    /// <remarks>
    /// This interface uses reflection because it needs access to internal framework features.
    /// </remarks>
    class AppDomainUpdater
    {
        // Instance fields
        private AppDomain _ad;

        public AppDomainUpdater(AppDomain ad)
        {
            _ad = ad;
        }

        /// <summary>
        /// Set/get BaseDirectory.
        /// </summary>
        /// <value>Path</value>
        public string BaseDirectory
        {
            // The getter reads from the wrapped domain, and the setter changes that domain.
            get
            {
                return _ad.BaseDirectory;
            }
            // The steps run in order: the fusion context is updated first, then the cached
            // AppDomainSetup copy, so that BaseDirectory and later probing agree on the new path.
            set
            {
                // Mono has none of the .NET Framework internals below; it keeps the setting in
                // its own AppDomainSetup, and changing that changes BaseDirectory.
                if (Type.GetType("Mono.Runtime") != null)
                {
                    AppDomainSetup monoSetup = (AppDomainSetup)GetInstanceProperty(_ad, "SetupInformationNoCopy");
                    SetInstanceProperty(monoSetup, "ApplicationBase", value);
                    return;
                }

                // Get a pointer
                IntPtr ctxInternal = (IntPtr)CallInstanceMethod(_ad, "GetFusionContext", new object[] { });

                // You can't create an AppDomainSetup from scratch so access the CLR's internal object
                object ContextKey = GetStaticProperty(typeof(AppDomainSetup), "ApplicationBaseKey");
                // This changes the base path that assembly probing uses for the current domain.
                CallStaticMethod(typeof(AppDomainSetup), "UpdateContextProperty", ctxInternal, ContextKey, value);

                // Update the AppDomainSetup's cached copy of the FusionStore
                AppDomainSetup ads = (AppDomainSetup)ReadInstanceField(_ad, "_FusionStore");
                SetInstanceProperty(ads, "ApplicationBase", value);
                // The backing field is written too, so readers of the field see the same path as
                // readers of the property.
                WriteInstanceField(ads, "_AppBase", value);
            }
        }

        #region Reflection Methods

        /// <summary>
        /// Public and non-public members are both searched; if the name is not found, mi is null
        /// and Invoke throws NullReferenceException.
        /// </summary>
        private static object CallInstanceMethod(object obj, string methodName, params object[] args)
        {
            MethodInfo mi = obj.GetType().GetMethod(methodName, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            return mi.Invoke(obj, args);
        }


        private static object CallStaticMethod(Type t, string methodName, params object[] args)
        {
            MethodInfo mi = t.GetMethod(methodName, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public);
            return mi.Invoke(null, args);
        }

        private static object GetStaticProperty(Type t, string propName)
        {
            PropertyInfo pi = t.GetProperty(propName, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public);
            return pi.GetValue(null, null);
        }

        private static object ReadInstanceField(object obj, string fieldName)
        {
            FieldInfo fi = obj.GetType().GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            return fi.GetValue(obj);
        }

        private static void WriteInstanceField(object obj, string fieldName, object newValue)
        {
            FieldInfo fi = obj.GetType().GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            fi.SetValue(obj, newValue);
        }

        private static object GetInstanceProperty(object obj, string propName)
        {
            PropertyInfo pi = obj.GetType().GetProperty(propName, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            return pi.GetValue(obj, null);
        }

        private static void SetInstanceProperty(object obj, string propName, object newValue)
        {
            PropertyInfo pi = obj.GetType().GetProperty(propName, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            pi.SetValue(obj, newValue, null);
        }

        #endregion
    }
}
