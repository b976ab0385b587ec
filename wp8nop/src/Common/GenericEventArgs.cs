/*
 * Carries one value of any type with an event, set by the constructor and exposed through Object.
 */
using System;

namespace wp8nop.Common
{
    public class GenericEventArgs<T> : EventArgs
    {
        private T o;

        public T Object
        {
            get { return o; }
            set { o = value; }
        }
        
        public GenericEventArgs(T el)
        {
            Object = el;
        }
    }
}
