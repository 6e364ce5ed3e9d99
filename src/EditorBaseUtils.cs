/*
 * Nests a disposable type with private fields for a Unity object and a description, whose
 * constructor takes both and which fits a using block.
 */
using System;
using Object = UnityEngine.Object;

public static class EditorBaseUtils
{
    public class RegisterChangeDisposable : IDisposable
    {
        #region VARIABLES
        private string description;
        private Object obj;
        #endregion

        public RegisterChangeDisposable(Object obj, string description)
        {
        }

        public void Dispose() 
        {
        }
    }
}
