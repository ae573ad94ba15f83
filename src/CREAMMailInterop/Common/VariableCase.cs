using System;
using System.Collections.Generic;

namespace CREAMMailInterop.Common
{
    /// <summary>
    /// A switch whose cases are added at run time, with keys compared by the dictionary's default
    /// equality.
    /// </summary>
    public class VariableCase<SwitchType, ReturnType> : IDisposable
    {
        private Dictionary<SwitchType, ReturnType> _cases;
        private ReturnType _default = default(ReturnType);

        public VariableCase()
        {
            _cases = new Dictionary<SwitchType, ReturnType>();
        }

        /// <summary>
        /// Add a Case to the Switch
        /// </summary>
        public void AddCase(SwitchType caseKey, ReturnType returnedObject)
        {            
            // Dictionary.Add throws on a duplicate key, so each case can be added only once.
            _cases.Add(caseKey, returnedObject);
        }

        /// <summary>
        /// Set the default switch value
        /// </summary>
        public void SetDefault(ReturnType defaultValue)
        {
            _default = defaultValue;
        }

        /// <summary>
        /// Returns the value added for the key, else the default
        /// </summary>
        public ReturnType Switch(SwitchType key)
        {
            ReturnType returnedObject;
            // An unknown key returns the default, which stays default(ReturnType) until SetDefault
            // is called.
            return _cases.TryGetValue(key, out returnedObject) ? returnedObject : _default;
        }
        
        public void Dispose()
        {
            // After Dispose, AddCase and Switch can no longer be used.
            _cases = null;
        }
    }
}
