using System;
using System.Linq;
using System.Runtime.Serialization;

namespace SolidWorksImporter
{
    /// <summary>
    /// Lets a saved context bring back only the types a context is made of: the platform's own types, their
    /// primitives and enums, and arrays and collections of them. A stream that names any other type is refused
    /// before that type is made.
    /// </summary>
    public class ContextSerializationBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsContextType(type))
            {
                throw new SerializationException("A saved context cannot hold the type " + typeName + ".");
            }
            return type;
        }

        private static bool IsContextType(Type type)
        {
            if (type.IsArray)
            {
                return IsContextType(type.GetElementType());
            }
            if (type.IsGenericType && !type.IsGenericTypeDefinition)
            {
                return IsContextType(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(IsContextType);
            }
            string space = type.Namespace ?? "";
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(object)
                || space.StartsWith("TeltaZo.") || space == "System.Collections" || space == "System.Collections.Generic";
        }
    }
}
