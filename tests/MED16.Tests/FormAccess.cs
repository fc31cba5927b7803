using System;
using System.Reflection;
using System.Windows.Forms;
using MelleVik;

namespace MED16.Tests
{
    /// <summary>Reads and writes the form's private fields and calls its private methods by name.</summary>
    internal static class FormAccess
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static T Get<T>(this object target, string name)
        {
            return (T)target.GetType().GetField(name, Flags).GetValue(target);
        }

        public static void Set(this object target, string name, object value)
        {
            target.GetType().GetField(name, Flags).SetValue(target, value);
        }

        public static object Call(this object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, Flags).Invoke(target, args);
        }

        /// <summary>A form as the program starts it: built, shown, and its Load run.</summary>
        public static MED16Form Open()
        {
            MED16Form form = new MED16Form();
            form.Show();
            Application.DoEvents();
            return form;
        }
    }
}
