/*
 * Reflection helpers that find fields and methods carrying a given attribute, scan every loaded
 * assembly for such methods on subclasses of a base type, pull a member name from a lambda, and
 * resolve UnityEditor types, methods and properties by name. The shared binding flag constant
 * decides which methods GetNormalMethod and the editor method lookups can see.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using Object = UnityEngine.Object;

public static class TypeUtils
{
    /// <summary>
    /// Has no Static flag, so lookups using it never return static methods.
    /// </summary>
    public const BindingFlags bindingFlagsForMethod = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

    /// <summary>
    /// Searches the runtime type of obj, so a derived instance exposes its own methods; GetMethod
    /// throws AmbiguousMatchException when the name is overloaded.
    /// </summary>
    public static MethodInfo GetNormalMethod(object obj, string methodName)
    {
        return obj.GetType().GetMethod(methodName, bindingFlagsForMethod);
    }

    #region FIELD ATTRIBUTES
    public class FieldWithAttribute
    {
        public FieldInfo fieldInfo;
        public Attribute attribute;

        public FieldWithAttribute(FieldInfo field, Attribute attribute)
        {
            this.fieldInfo = field;
            this.attribute = attribute;
        }
    }

    /// <summary>
    /// Returns one entry per field of classType, static or instance, public or not, that carries
    /// the attribute, paired with its first instance; an empty list means no field has it.
    /// </summary>
    public static List<FieldWithAttribute> GetAllFieldsWithAttribute<RequiredAttribute>(Type classType)
        where RequiredAttribute : Attribute
    {
        Type attr = typeof(RequiredAttribute);

        return classType.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
            .Where(field => field.GetCustomAttributes(attr, true).Any())
            .Select(field => new FieldWithAttribute(field, field.GetCustomAttributes(attr, false).First() as Attribute))
            .ToList();
    }

    #endregion

    #region METHOD ATTRIBUTES
    public class MethodWithAttribute
    {
        public MethodInfo methodInfo;
        public Attribute attribute;

        public MethodWithAttribute(MethodInfo method, Attribute attribute)
        {
            this.methodInfo = method;
            this.attribute = attribute;
        }
    }

    /// <summary>
    /// FlattenHierarchy adds public and protected static methods of base classes; a method carrying
    /// the attribute more than once is still listed once, with its first instance.
    /// </summary>
    public static List<MethodWithAttribute> GetAllMethodsWithAttribute<RequiredAttribute>(Type classType)
         where RequiredAttribute : Attribute
    {
        Type attr = typeof(RequiredAttribute);

        return classType.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy)
            .Where(method => method.GetCustomAttributes(attr, true).Any())
            .Select(method => new MethodWithAttribute(method, method.GetCustomAttributes(attr, true).First() as Attribute))
            .ToList();
    }

    /// <summary>
    /// Collects attributed methods from every type assignable to BaseClass, BaseClass itself
    /// included, keeping only those with exactly one parameter whose type equals argumentType, so a
    /// derived parameter type does not match. A method inherited by several matching types is added
    /// once per type.
    /// </summary>
    public static List<MethodWithAttribute> GetAllMethodsWithAttributeDerivedFromClass<BaseClass, RequiredAttribute>(Type argumentType)
         where RequiredAttribute : Attribute
    {
        List<MethodWithAttribute> methodAttributeList = new List<MethodWithAttribute>();

        try
        {
            Type attr = typeof(RequiredAttribute);

            // Get all assemblies in the app domain.
            var allAssemblies = AppDomain.CurrentDomain.GetAssemblies();

            // Go through all the assemblies find all the types that
            // derive from the base.
            foreach (var assembly in allAssemblies)
            {
                // GetTypes throws ReflectionTypeLoadException when any type fails to load, which
                // ends the whole scan, logs the loader errors and returns whatever was collected so
                // far.
                foreach (var type in assembly.GetTypes())
                {
                    if (typeof(BaseClass).IsAssignableFrom(type))
                    {
                        methodAttributeList.AddRange(
                            type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy)
                                .Where(method => method.GetCustomAttributes(attr, true).Any())
                                .Where(method => { var parameters = method.GetParameters(); return (parameters.Length == 1 && parameters[0].ParameterType == argumentType); })
                                .Select(method => new MethodWithAttribute(method, method.GetCustomAttributes(attr, true).First() as Attribute)));
                    }
                }
            }
        }
        catch (ReflectionTypeLoadException rtex)
        {
            // Puts each loader error message on its own line under a header, then logs once.
            string buildString = "ReflectionTypeLoadException:";
            foreach (var ex in rtex.LoaderExceptions)
            {
                buildString += string.Format("\n- {0}", ex.Message);
            }
            UnityEngine.Debug.LogError(buildString);
        }

        return methodAttributeList;
    }
    #endregion

    #region TYPED STUFF
    /// <summary>
    /// Works only when the lambda body is a direct member access such as x =&gt; x.Name; a body
    /// like x =&gt; x.Count + 1, or a value type converted to object, is not a MemberExpression and
    /// the cast throws InvalidCastException.
    /// </summary>
    public static string GetMemberName<T, TValue>(Expression<Func<T, TValue>> memberAccess)
    {
        return ((MemberExpression)memberAccess.Body).Member.Name;
    }
    #endregion

    #region UNITY EDITOR
    /// <summary>
    /// Matches the simple class name across all loaded assemblies and returns the first hit, so
    /// same-named classes in different namespaces resolve by assembly order; First throws
    /// InvalidOperationException when none match.
    /// </summary>
    public static Type GetType(string name)
    {
        return AppDomain.CurrentDomain.GetAssemblies()
            .SelectMany(x => x.GetTypes())
            .Where(x => x.IsClass && x.Name == name)
            .First();
    }

    /// <summary>
    /// Type.GetType returns null for an unknown type name, and the GetMethod call then throws
    /// NullReferenceException.
    /// </summary>
    public static MethodInfo GetInternalEditorMethod(string typeName, string methodName)
    {
        return Type.GetType("UnityEditor." + typeName + ", UnityEditor").GetMethod(methodName, bindingFlagsForMethod);
    }

    /// <summary>
    /// Splits on dots, so "Foo.Bar" looks up method Bar on UnityEditor.Foo; text after a second dot
    /// is ignored, and input without a dot throws IndexOutOfRangeException.
    /// </summary>
    public static MethodInfo GetInternalEditorMethod(string classAndMethodName)
    {
        var tokens = classAndMethodName.Split('.');
        var typeName = tokens[0];
        var methodName = tokens[1];

        return Type.GetType("UnityEditor." + typeName + ", UnityEditor").GetMethod(methodName, bindingFlagsForMethod);
    }

    /// <summary>
    /// GetProperty with no flags sees only public properties.
    /// </summary>
    public static PropertyInfo GetInternalEditorProperty(string classAndPropertyName)
    {
        var tokens = classAndPropertyName.Split('.');
        var typeName = tokens[0];
        var propertyName = tokens[1];

        Type type = Type.GetType("UnityEditor." + typeName + ", UnityEditor");

        return type.GetProperty(propertyName);
    }

    /// <summary>
    /// Returns null when the UnityEditor assembly has no such type.
    /// </summary>
    public static Type GetInternalEditorType(string typeName)
    {
        return Type.GetType("UnityEditor." + typeName + ", UnityEditor");
    }
    #endregion
}
