/*
 * Describes an axial (ShadingType 2) gradient in DeviceRGB whose colours come from a
 * GradientFunction built from a ColorBlend. The function is a separate PDF object: AddNotify
 * registers it with the owning document, and Write points to it by reference, so the reference
 * only resolves once AddNotify has run.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.PDF
{
	internal class AxialShading : Shading
	{
		private Rectangle _rectangle;
		private GradientFunction _function;
		
		public AxialShading(Rectangle rectangle, ColorBlend blend)
		{
			if (rectangle == null)
				throw new ArgumentNullException("rectangle");
			_rectangle = rectangle;
			_function = new GradientFunction(blend);
		}

		public override void AddNotify()
		{
			_document.Add(_function);
		}

		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)0x0A);
			
			Atoms.Dictionary dict = new Atoms.Dictionary();
			dict.WrapBound = 1;
			dict.Add(new Atoms.Name("ShadingType"), new Atoms.Integer(2));
			dict.Add(new Atoms.Name("ColorSpace"), new Atoms.Name("DeviceRGB"));
			dict.Add(new Atoms.Name("AntiAlias"), new Atoms.Boolean(false));
			// The rectangle becomes the Coords array, which for an axial shading gives the start
			// and end points of the axis.
			dict.Add(new Atoms.Name("Coords"), new Atoms.Rectangle(_rectangle));
			dict.Add(new Atoms.Name("Function"), new Atoms.Reference(_function));
			// Extend [true true] continues the end colours beyond both ends of the axis.
			Atoms.Array extend = new Atoms.Array();
			extend.Add(new Atoms.Boolean(true));
			extend.Add(new Atoms.Boolean(true));
			dict.Add(new Atoms.Name("Extend"), extend);
			dict.Write(writer);
			
			writer.Write((byte)0x0A);
			writer.Write("endobj");
			writer.Write((byte)0x0A);
		}
		
	}
}
