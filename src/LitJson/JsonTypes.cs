/*
 * Declares LitJson's internal parse-state enum, the exporter, importer and wrapper-factory
 * delegate shapes, and a record pairing a reflected member with its type.
 */
using System;
using System.Reflection;
namespace LitJson
{
    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }

    internal delegate void ExporterFunc(object obj, JsonWriter writer);
    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);

    internal delegate object ImporterFunc(object input);
    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

    public delegate IJsonWrapper WrapperFactory();

    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        /// <summary>
        /// IsField tells whether Info is a field rather than a property.
        /// </summary>
        public bool IsField;
        public Type Type;
    }
}
