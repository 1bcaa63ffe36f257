using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Marks a property of a DrawingML element class as the member that holds the child element
	/// with the given (strict namespace) name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
	internal sealed class ElementMemberAttribute : Attribute
	{
		public ElementMemberAttribute(string elementName)
		{
			this.ElementName = elementName;
		}

		public string ElementName { get; private set; }
	}

	/// <summary>
	/// Names the static method of <see cref="LoaderType"/> that loads the member's element (with the
	/// extra <see cref="Arguments"/>) and the type it produces.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
	internal sealed class MemberLoaderAttribute : Attribute
	{
		public MemberLoaderAttribute(Type loaderType, string methodName, Type memberType, object[] arguments)
		{
			this.LoaderType = loaderType;
			this.MethodName = methodName;
			this.MemberType = memberType;
			this.Arguments = arguments;
		}

		public Type LoaderType { get; private set; }

		public string MethodName { get; private set; }

		public Type MemberType { get; private set; }

		public object[] Arguments { get; private set; }
	}

	/// <summary>
	/// Gives the id (a value of <see cref="IdType"/>, such as ElementPropertyIds) that
	/// ISupportSetProperty.SetProperty receives for the member.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
	internal sealed class PropertyLoaderAttribute : Attribute
	{
		public PropertyLoaderAttribute(Type idType, int propertyId)
		{
			this.IdType = idType;
			this.PropertyId = propertyId;
		}

		public Type IdType { get; private set; }

		public int PropertyId { get; private set; }
	}
}
