// Stand-in for the engine's serialization of scenes and assets: fills a new object's empty serialized
// references and sets its fields from an asset's data.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class SerializedFields
    {
        private const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// A component is added to the owner under the name given; its serialized fields and those
        /// of the objects made for them are filled in turn.
        /// </summary>
        public static object Create(Type type, string name, GameObject owner)
        {
            var target = Activator.CreateInstance(type, true);
            var obj = target as Object;
            var component = target as Component;

            if (obj != null)
            {
                obj.name = name;
            }

            if (component != null)
            {
                owner.Add(component);
            }

            Fill(target, name, owner);

            return target;
        }

        /// <summary>
        /// Sets the field at a path such as "_model._name" from the text of its value.
        /// </summary>
        public static void Set(object target, string path, string value)
        {
            var names = path.Split('.');

            for (var i = 0; i < names.Length - 1; i++)
            {
                target = target.GetType().GetField(names[i], InstanceFields).GetValue(target);
            }

            var field = target.GetType().GetField(names[names.Length - 1], InstanceFields);
            var fieldValue = field.FieldType.IsEnum
                ? Enum.Parse(field.FieldType, value)
                : Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture);

            field.SetValue(target, fieldValue);
        }

        private static void Fill(object target, string path, GameObject owner)
        {
            var fields = target.GetType().GetFields(InstanceFields)
                .Where(v => v.IsPublic || v.IsDefined(typeof(SerializeField), false));

            foreach (var field in fields)
            {
                var fieldPath = path + "." + field.Name;
                var value = field.GetValue(target);
                var array = value as Array;
                var elementType = field.FieldType.GetElementType();

                if (value == null && IsFilled(field.FieldType))
                {
                    field.SetValue(target, Create(field.FieldType, fieldPath, owner));
                }
                else if (array != null && IsFilled(elementType))
                {
                    for (var i = 0; i < array.Length; i++)
                    {
                        if (array.GetValue(i) == null)
                        {
                            array.SetValue(Create(elementType, fieldPath + "[" + i + "]", owner), i);
                        }
                    }
                }
            }
        }

        private static bool IsFilled(Type type)
        {
            return typeof(Component).IsAssignableFrom(type)
                || (type.IsClass && !type.IsArray && !type.IsGenericType && type != typeof(string)
                    && type.IsDefined(typeof(SerializableAttribute), false));
        }
    }
}
