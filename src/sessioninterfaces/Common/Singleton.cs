using System;
using System.Reflection;

namespace sessioninterfaces.Common
{
    public class Singleton<T> where T : class
    {
        public static T Instance
        {
            get
            {
                return InstanceHolder<T>.GetInstance();
            }
        }

        private sealed class InstanceHolder<T1> where T1 : class
        {
            private static readonly T1 instance = 
                (T1)(typeof(T1).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] {}, new ParameterModifier[] { }).Invoke(null)); 

            public static T1 GetInstance()
            {
                return instance;
            }
        }
    }
}
