/*
 * Lets enum fields carry a maximum length and reads it back by reflection. Any failure, such as a
 * member without the attribute, is written to the console, and the method returns 0.
 */
using System;
using System.Linq;
using EllaLio.Core.Data.Models;

namespace EllaLio.Core.Data.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public class DatabaseFieldAttribute: Attribute
    {
        public DatabaseFieldAttribute(int maxLength)
        {
            this.MaxLength = maxLength;
        }

        public int MaxLength { get; set; }
    }

    public static class DatabaseFieldExtensions
    {
        public static int GetMaxLength(this e_DatabaseMappableFields fieldName)
        {
            try
            {
                Type enumType = typeof(e_DatabaseMappableFields);
                string name = Enum.GetName(enumType, fieldName);
                // First throws when the member lacks the attribute, and GetField gives null for an
                // undefined value; both cases end in the catch block.
                DatabaseFieldAttribute attribute = enumType.GetField(fieldName.ToString()).GetCustomAttributes(typeof(DatabaseFieldAttribute), false).First() as DatabaseFieldAttribute;
                return attribute.MaxLength;
            }
            catch (Exception e)
            {
                Console.WriteLine("Unable to close connection: " + e);
            }
            return 0;
        }
    }
}
