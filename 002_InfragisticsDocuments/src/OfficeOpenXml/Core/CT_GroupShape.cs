using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// This element specifies a group shape that all shapes can be in.   Throughout the remainder of this section, the terms group and group shape are considered interchangeable.
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Shapes
	/// </remarks>
	internal class CT_GroupShape : IGraphicalObjectContent, IShapesOwner
	{
		#region Private Members
		/// <summary>
		/// Created up front, so Shapes is never null. Child shapes keep the order in which they
		/// were added.
		/// </summary>
		private List<IGraphicalObjectContent> _shapes = new List<IGraphicalObjectContent>();

		#endregion Private Members

		#region Public Properties
		/// <summary>
		/// Group Shape Visual Shape Properties
		/// </summary>
		/// <value>
		/// CT_GroupShapeProperties - Group Shape Visual Shape Properties
		/// </value>
		public CT_GroupShapeProperties GrpSpPr { get; set; }

		/// <summary>
		/// Non Visual Group Shape Drawing Properties
		/// </summary>
		/// <value>
		/// CT_GroupShapeNonVisual Non Visual Group Shape Drawing Properties
		/// </value>
		public CT_GroupShapeNonVisual NvGrpSpPr { get; set; }

		/// <summary>
		/// Any Shape
		/// </summary>
		/// <value>
		/// List&lt;IGraphicalObjectContent&gt; Any Shape
		/// </value>
		public List<IGraphicalObjectContent> Shapes { get { return this._shapes; } }

		#endregion // Public Properties

		#region IGraphicalObjectContent Members

		/// <summary>
		/// Routes to the group-shape visitor overload.
		/// </summary>
		TResult IGraphicalObjectContent.Accept<TArg, TResult>( IGraphicalObjectContentVisitor<TArg, TResult> visitor, TArg argument )
		{
			return visitor.VisitCT_GroupShape( this, argument );
		}

		string IGraphicalObjectContent.GetStrictElementName( OfficeDocumentManager manager )
		{
			return manager.DrawingPropertiesNamespace.grpSp;
		}

		#endregion //IGraphicalObjectContent Members

		#region IShapesOwner Members

		/// <summary>
		/// Unlike the graphic-data owner, this adds the child directly without an element name.
		/// </summary>
		void IShapesOwner.AddShape( OfficeDocumentManager manager, IGraphicalObjectContent content )
		{
			this.Shapes.Add( content );
		}

		#endregion //IShapesOwner Members
	}
}
