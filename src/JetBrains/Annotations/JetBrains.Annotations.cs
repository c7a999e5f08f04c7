/*
 * Defines attributes that code-analysis tools recognise by name, covering localization,
 * nullability, format strings, property-change notification and method contracts. They carry no
 * runtime behaviour. Each one only keeps its constructor arguments in read-only properties for an
 * analyser to read, and AttributeUsage limits where it may be placed and whether it may repeat.
 */
using System;  
namespace JetBrains.Annotations 
{  
    /// <summary>
    /// Marks code whose strings do or do not need localization. It can go on any target and is
    /// inherited by derived members.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = false)]
    public sealed class LocalizationRequiredAttribute : Attribute
    {
        /// <summary>
        /// The parameterless form chains to the bool form with true, so a bare LocalizationRequired
        /// means localization is required.
        /// </summary>
        public LocalizationRequiredAttribute() : this(true)
        {
        }

        /// <summary>
        /// Passing false states that the marked code needs no localization.
        /// </summary>
        public LocalizationRequiredAttribute(bool required)
        {
            Required = required;
        }

        [UsedImplicitly]
        public bool Required { get; private set; }

        /// <summary>
        /// Two instances are equal when both are of this type and agree on Required; anything else,
        /// including null, compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var attribute = obj as LocalizationRequiredAttribute;
            return attribute != null && attribute.Required == Required;
        }

        public override int GetHashCode()
        {
            // Hashing defers to Attribute's own implementation instead of using Required.
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// Goes on a method or constructor that takes a composite format string, so an analyser can
    /// match the following arguments to its placeholders. Example: StringFormatMethod("format") on
    /// Log(string format, params object[] args).
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public sealed class StringFormatMethodAttribute : Attribute
    {
        /// <param name="formatParameterName">Specifies which parameter of the annotated method should be treated as format-string</param>
        public StringFormatMethodAttribute(string formatParameterName)
        {
            FormatParameterName = formatParameterName;
        }

        /// <summary>
        /// Holds the parameter name exactly as given; nothing here checks it against the method's
        /// real parameters.
        /// </summary>
        [UsedImplicitly]
        public string FormatParameterName { get; private set; }
    }

    /// <summary>
    /// Marks a string parameter that must hold the name of one of the calling method's parameters,
    /// as for an argument exception's parameter name, so it can be checked and renamed with it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, Inherited = true, AllowMultiple = false)]
    public sealed class InvokerParameterNameAttribute : Attribute
    {
    }

    /// <summary>  
    /// Indicates that the value of marked parameter, field, property, or  
    /// or the return value of the method can be null even if it is marked
    /// with the <see cref="NotNullAttribute"/>.
    /// </summary>  
    /// <example><code>  
    /// [CanBeNull] public object Test() 
    /// {
    ///   return null;
    /// }
    /// </code></example>  
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Delegate | AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class CanBeNullAttribute : Attribute
    {
    }

    /// <summary>  
    /// Indicates that the value of marked parameter, field, property, or  
    /// or the return value of the method can not be null even if it is marked
    /// with the <see cref="CanBeNullAttribute"/>.
    /// </summary>  
    /// <example><code>  
    /// [NotNull] public object Foo() 
    /// {
    ///   return null;
    /// }
    /// </code></example>  
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Delegate | AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class NotNullAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a class, struct or interface whose instances should not be compared with == or !=, so
    /// such comparisons can be flagged.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class | AttributeTargets.Struct, Inherited = true, AllowMultiple = false)]
    public sealed class CannotApplyEqualityOperatorAttribute : Attribute
    {
    }

    /// <summary>  
    /// When applied to a target attribute, specifies a requirement for any type which is marked with
    /// the target attribute to implement or inherit specific type or types.
    /// </summary>  
    /// <example><code>  
    /// [BaseTypeRequired(typeof(IComponent)] // Specify requirement  
    /// public class ComponentAttribute : Attribute  
    /// {
    /// }
    /// [Component] // ComponentAttribute requires implementing IComponent interface  
    /// public class MyComponent : IComponent
    /// {
    /// }
    /// </code></example>  
    [BaseTypeRequired(typeof(Attribute))]
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public sealed class BaseTypeRequiredAttribute : Attribute
    {
        /// <summary>
        /// Wraps the single type in a one-element array. AllowMultiple lets several base types be
        /// required by stacking the attribute. Its own BaseTypeRequired(typeof(Attribute))
        /// restricts it to attribute classes.
        /// </summary>
        public BaseTypeRequiredAttribute(Type baseType)
        {
            BaseTypes = new [] { baseType };
        }

        /// <summary>  
        /// Gets enumerable of type which is required to be inherited or implemented
        /// </summary>  
        public Type[] BaseTypes { get; private set; }
    }

    /// <summary>  
    /// Indicates that the method is contained in a type that implements
    /// <see cref="INotifyPropertyChanged"/> interface and this method 
    /// is used to notify that some property value changed.
    /// </summary>  
    /// <remarks>  
    /// The method should be non-static and conform to one of the supported signatures: 
    /// <list>  
    /// <item><c>NotifyChanged(string)</c></item>
    /// <item><c>NotifyChanged(params string[])</c></item>
    /// <item><c>NotifyChanged{T}(Expression{Func{T}})</c></item>
    /// <item><c>NotifyChanged{T,U}(Expression{Func{T,U}})</c></item>
    /// <item><c>SetProperty{T}(ref T, T, string)</c></item>
    /// </list>  
    /// </remarks>  
    /// <example><code>  
    /// [NotifyPropertyChangedInvocator]  
    /// protected virtual void NotifyChanged(string propertyName) { ... }  
    ///   
    /// string _name;  
    ///   
    /// public string Name   
    /// {  
    ///   get { return _name; }  
    ///   set { _name = value; NotifyChanged("LastName"); /* Warning */ }  
    /// }  
    /// </code>  
    /// Examples of generated notifications:  
    /// <list>  
    /// <item><c>NotifyChanged("Property")</c></item>  
    /// <item><c>NotifyChanged(() =&gt; Property)</c></item>  
    /// <item><c>NotifyChanged((VM x) =&gt; x.Property)</c></item>  
    /// <item><c>SetProperty(ref myField, value, "Property")</c></item>  
    /// </list>  
    /// </example>  
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
        /// <summary>
        /// The parameterless form leaves ParameterName null; the other form names which parameter
        /// of the marked method carries the property name.
        /// </summary>
        public NotifyPropertyChangedInvocatorAttribute()
        {
        }

        public NotifyPropertyChangedInvocatorAttribute(string parameterName)
        {
            ParameterName = parameterName;
        }

        [UsedImplicitly]
        public string ParameterName { get; private set; }
    }

    /// <summary>  
    /// Describes dependency between method input and output.  
    /// </summary>  
    /// <syntax>  
    /// Function Definition Table syntax:
    /// 
    /// FDT      ::= FDTRow [;FDTRow]*  
    /// FDTRow   ::= Input =&gt; Output | Output &lt;= Input  
    /// Input    ::= ParameterName: Value [, Input]*  
    /// Output   ::= [ParameterName: Value]* {halt|stop|void|nothing|Value}  
    /// Value    ::= true | false | null | notnull | canbenull  
    /// 
    /// If method has single input parameter, it's name could be omitted.
    /// Using `halt` (or `void`/`nothing`, which is the same) for method output
    /// means that the methos doesn't return normally.  
    /// `canbenull` annotation is only applicable for output parameters.
    /// You can use multiple [ContractAnnotation] for each FDT row,
    /// or use single attribute with rows separated by semicolon.
    /// </syntax>
    /// <examples><list>
    /// <item><code>[ContractAnnotation("=&gt; halt")] public void TerminationMethod()</code></item>
    /// <item><code>[ContractAnnotation("null &lt;= param:null")] // reverse condition syntax</code></item>
    /// <item><code>[ContractAnnotation("s:null => true")] public bool IsNullOrEmpty(string s) // string.IsNullOrEmpty()</code></item>  
    /// <item><code>[ContractAnnotation("halt &lt;= condition: false")] public void Assert(bool condition, string text) // regular assertion method</code></item>
    /// <item><code>[ContractAnnotation("s:null=&gt;false")] public bool IsNullOrWhiteSpace(string s) // string.IsNullOrWhiteSpace()</code></item>
    /// <item><code>[ContractAnnotation("=&gt; true, result: notnull; =&gt; false, result: null")] public bool TryParse(string s, out Person result)</code></item>
    /// </list></examples>  
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContractAnnotationAttribute : Attribute
    {
        /// <summary>
        /// The single-argument form chains with ForceFullStates set to false; the string uses the
        /// table syntax described above.
        /// </summary>
        public ContractAnnotationAttribute([NotNull] string fdt)
            : this(fdt, false)
        { }

        /// <summary>
        /// Both values are stored as given; parsing the table is left to whatever reads the
        /// attribute.
        /// </summary>
        public ContractAnnotationAttribute([NotNull] string fdt, bool forceFullStates)
        {
            FDT = fdt;
            ForceFullStates = forceFullStates;
        }

        public string FDT { get; private set; }
        public bool ForceFullStates { get; private set; }
    }
}
