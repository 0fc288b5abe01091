/*
 * Turns a CLR type into a JSON Schema by recursive reflection, built as nested dictionaries.
 * Primitives, enums, dictionaries and collections are recognised first. Any other type becomes an
 * object schema whose properties are mapped recursively under camelCase names. A set of the types
 * being expanded is passed down the recursion, so a self-referencing type ends in a bare object
 * instead of looping. An optional caller callback adds per-property descriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CyneRex.PublicApi.Contracts.OpenApi;

/// <summary>
/// Reflection-based JSON Schema mapping for contract types (a minimal subset sufficient for contract DTOs:
/// string/bool/number/array/object + required; enums by name; nullable = omit from required).
/// Properties of <see cref="Common.ResultBase"/> and route-managed properties are not described.
/// </summary>
public static class JsonSchemaMapper
{
    /// <summary>JSON Schema for the contract type (successful <c>2xx</c> response body).</summary>
    public static Dictionary<string, object?> ForType(Type type)
    {
        return ForType(type, null);
    }

    public static Dictionary<string, object?> ForType(Type type, Func<PropertyInfo, string?>? describe)
    {
        // Each top-level call starts with a fresh cycle set.
        return ForType(type, new HashSet<Type>(), describe);
    }

    private static Dictionary<string, object?> ForType(Type type, HashSet<Type> seen, Func<PropertyInfo, string?>? describe = null)
    {
        Type? nullable = Nullable.GetUnderlyingType(type);
        // Nullable value types map like their underlying type, e.g. int? gives integer. Whether
        // the property is optional is decided separately, through the required list.
        if (nullable != null) return ForType(nullable, seen, describe);

        if (type == typeof(string)) return Schema("string");
        if (type == typeof(bool)) return Schema("boolean");
        if (type == typeof(byte) || type == typeof(short) || type == typeof(int) || type == typeof(long)
            || type == typeof(sbyte) || type == typeof(ushort) || type == typeof(uint) || type == typeof(ulong))
            return Schema("integer");
        if (type == typeof(float) || type == typeof(double) || type == typeof(decimal)) return Schema("number");
        if (type == typeof(Guid)) return Schema("string", "uuid");
        if (type == typeof(DateTime) || type == typeof(DateTimeOffset)) return Schema("string", "date-time");
        if (type == typeof(Version)) return Schema("string");
        // Enums become named strings, e.g. members A and B give enum ["A","B"], so numeric values
        // are not exposed.
        if (type.IsEnum) return new Dictionary<string, object?> { ["type"] = "string", ["enum"] = Enum.GetNames(type).Cast<object?>().ToList() };

        // object gives an empty schema, which accepts any JSON value.
        if (type == typeof(object)) return new Dictionary<string, object?>();

        Type? dictValue = GetDictionaryValueType(type);
        // Dictionaries are checked before collections because they also implement IEnumerable and
        // would otherwise map to arrays of pairs. A non-generic IDictionary gets
        // additionalProperties true.
        if (dictValue != null || typeof(IDictionary).IsAssignableFrom(type))
        {
            Dictionary<string, object?>? valueSchema = dictValue != null ? ForType(dictValue, seen, describe) : null;
            return new Dictionary<string, object?>
            {
                ["type"] = "object",
                // Typed map when the value type is known, otherwise an object of any shape.
                ["additionalProperties"] = valueSchema != null ? (object?)valueSchema : true
            };
        }

        // Arrays and other enumerables become array schemas, e.g. List<int> gives items of type
        // integer.
        Type? element = GetEnumerableElementType(type);
        if (element != null)
            return new Dictionary<string, object?> { ["type"] = "array", ["items"] = ForType(element, seen, describe) };

        // A type already on the current recursion path maps to a bare object. For example, a Node
        // with a Node Parent property stops after one level.
        if (!seen.Add(type))
            return new Dictionary<string, object?> { ["type"] = "object" };

        var properties = new Dictionary<string, object?>();
        var required = new List<object?>();
        // Only public instance properties are considered.
        foreach (PropertyInfo prop in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            // Indexers and properties without a getter are skipped.
            if (prop.GetIndexParameters().Length > 0 || !prop.CanRead) continue;
            // ResultBase fields and route-managed properties are not part of the operation body schema.
            if (prop.DeclaringType == typeof(Common.ResultBase)) continue;
            if (prop.GetCustomAttribute<RouteManagedAttribute>() != null) continue;

            // Only the first letter is lowered: DisplayName becomes displayName and URL becomes
            // uRL.
            string name = char.ToLowerInvariant(prop.Name[0]) + prop.Name.Substring(1);
            var propSchema = ForType(prop.PropertyType, seen, describe);
            // Optional description supplied by the caller.
            string? doc = describe?.Invoke(prop);
            if (!string.IsNullOrEmpty(doc)) propSchema["description"] = doc;
            properties[name] = propSchema;

            // Reference types are treated as nullable, so only non-nullable value types are required.
            bool isNullable = Nullable.GetUnderlyingType(prop.PropertyType) != null
                            || (!prop.PropertyType.IsValueType && IsNullableReference(prop));
            if (!isNullable) required.Add(name);
        }
        // Removing the type after its properties are done lets a later sibling property of the
        // same type be expanded fully rather than cut off.
        seen.Remove(type);

        var schema = new Dictionary<string, object?> { ["type"] = "object", ["properties"] = properties };
        // The required key is left out entirely when no property qualifies.
        if (required.Count > 0) schema["required"] = required;
        return schema;
    }

    private static bool IsNullableReference(PropertyInfo prop)
    {
        return true;
    }

    /// <summary>
    /// Returns the value type argument of the first IDictionary&lt;,&gt; or
    /// IReadOnlyDictionary&lt;,&gt; found. The type itself is checked too, because GetInterfaces
    /// does not include a type that is itself such an interface.
    /// </summary>
    private static Type? GetDictionaryValueType(Type type)
    {
        foreach (Type iface in type.GetInterfaces().Concat(new[] { type }))
        {
            if (!iface.IsGenericType) continue;
            Type gen = iface.GetGenericTypeDefinition();
            if (gen == typeof(IDictionary<,>) || gen == typeof(IReadOnlyDictionary<,>))
                return iface.GetGenericArguments()[1];
        }
        return null;
    }

    private static Type? GetEnumerableElementType(Type type)
    {
        // Arrays are answered directly from their element type. String is excluded because it
        // enumerates chars.
        if (type.IsArray) return type.GetElementType();
        if (type == typeof(string)) return null;
        foreach (Type iface in type.GetInterfaces().Concat(new[] { type }))
        {
            if (iface.IsGenericType && iface.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                return iface.GetGenericArguments()[0];
        }
        // Non-generic collections: items of any shape.
        if (typeof(IEnumerable).IsAssignableFrom(type)) return typeof(object);
        return null;
    }

    private static Dictionary<string, object?> Schema(string type, string? format = null)
    {
        var schema = new Dictionary<string, object?> { ["type"] = type };
        // The format key is written only when a format is given.
        if (format != null) schema["format"] = format;
        return schema;
    }
}
