using System;
using System.Text;
using System.Reflection;
using UnityEngine;

public class GAFUtils
{
    #region Variables
    /// <summary>
    /// int.MinValue in every component serves as an "unset" marker.
    /// </summary>
    public static readonly Vector3 InvalidVector = new Vector3(int.MinValue, int.MinValue, int.MinValue);
    #endregion
    /// <summary>
    /// Verifies correctness of the statement and throws an error if not.
    /// </summary>
    /// <params name="_statemant">Statement to assert.</params>
    /// <params name="_Message">Error message.</params>
    public static void Assert(bool _statemant, string _Message)
    {
        if (!_statemant)
        {
            Debug.LogError(_Message);
            Debug.Break();
        }
    }

    /// <summary>
    /// Logs current error.
    /// </summary>
    /// <params name="_Message">Error description.</params>
    public static void Error(string _Message) 
    {
        Debug.LogError(_Message);
    }

    /// <summary>
    /// Dumps properties of the current object
    /// </summary>
    /// <params name="variable">Object to dump properties</params>
    /// <returns>String represents properties of object.</returns>
    public static string PropertyDump(System.Object variable) 
    {
        PropertyInfo[] properties = variable.GetType().GetProperties();
        StringBuilder result = new StringBuilder();
        foreach(PropertyInfo property in properties)
        {
            // Only do string for now.
            if (property.PropertyType == typeof(string) && property.GetGetMethod() != null)
            {
                string name = property.Name;
                object value = property.GetGetMethod().Invoke(variable, null);
                // Produces one "Name: X Value: Y" line per property.
                result.Append(string.Format("Name: {0} Value: {1}{2}", name, value, Environment.NewLine));
            }
        }
        return result.ToString();
    }
}
