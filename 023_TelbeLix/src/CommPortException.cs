/*
 * Declares an event argument that carries a single read-only boolean fixed at construction, and an
 * exception that carries only a message.
 */
namespace TelbeLix
{
    using System;

    internal class BoolEventArgs : System.EventArgs
    {
        private bool flag;

        public BoolEventArgs(bool flag)
        {
            this.flag = flag;
        }

        public bool Flag
        {
            get
            {
                return flag;
            }
        }
    }

    internal class CommPortException : System.Exception
    {
        public CommPortException(string desc)
            : base(desc)
        {
        }
    }
}
