using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Shared.Database
{
    /// <summary>
    /// A table row as an object: each public field is the column of its name, in declaration order.
    /// </summary>
    public class BaseDTO
    {
        /// <summary>
        /// Sets each field from the row's column of the same name; a column the row lacks leaves
        /// the field as it is. Text such as "3" or "true" is converted to the field's type.
        /// </summary>
        public void SetAll(DataRow row)
        {
            foreach (var field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (row.TryGetValue(field.Name, out object value))
                    field.SetValue(this, ToFieldType(value, field.FieldType));
            }
        }

        /// <summary>
        /// The field values in column order.
        /// </summary>
        public List<object> ToList()
        {
            return GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(field => field.GetValue(this)).ToList();
        }

        private static object ToFieldType(object value, Type type)
        {
            if (value == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsEnum)
                return Enum.ToObject(type, Convert.ToInt32(value, CultureInfo.InvariantCulture));
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
