/*
 * Walks a report as a visitor and turns each distinct font, image and metafile marked for
 * embedding into a Resource whose content comes from the item's ToStream. Items are reached
 * directly and through the styles and texture brushes of sections, texts, lists, quick elements,
 * shapes, tables of contents and indexes. Every new resource is appended to one shared
 * ResourceCollection in discovery order. Three dictionaries keep one entry per item and hand out
 * ids per type, and GetResource reads them afterwards.
 */
using System;
using System.Collections.Generic;

using Format = Infragistics.Documents.Reports.Graphics;
using Flow = Infragistics.Documents.Reports.Report.Flow;
using Grid = Infragistics.Documents.Reports.Report.Grid;
using Headings = Infragistics.Documents.Reports.Report.Headings;
using List = Infragistics.Documents.Reports.Report.List;
using QuickList = Infragistics.Documents.Reports.Report.QuickList;
using QuickTable = Infragistics.Documents.Reports.Report.QuickTable;
using QuickText = Infragistics.Documents.Reports.Report.QuickText;
using Section = Infragistics.Documents.Reports.Report.Section;
using ShapeClasses = Infragistics.Documents.Reports.Report.Shapes;
using Text = Infragistics.Documents.Reports.Report.Text;
using Table = Infragistics.Documents.Reports.Report.Table;
using TOC = Infragistics.Documents.Reports.Report.TOC;
using Tree = Infragistics.Documents.Reports.Report.Tree;

namespace Infragistics.Documents.Reports.Report.Collectors
{
	internal class ResourceCollector : Visitor
	{
		private ResourceCollection												_resources;

		/// <summary>
		/// The font key is built only from the font's name and style, so no other font property
		/// enters the lookup.
		/// </summary>
		private Dictionary<Format.ShortFontHashKey, Resource>					_fonts;
		private Dictionary<Format.Image, Resource>								_images;
		private Dictionary<Format.Metafile, Resource>							_metafiles;

		public ResourceCollector()
		{
			_resources		= new ResourceCollection();

			_fonts			= new Dictionary<Format.ShortFontHashKey, Resource>( 25 );
			_images			= new Dictionary<Format.Image, Resource>( 25 );
			_metafiles		= new Dictionary<Format.Metafile, Resource>( 25 );
		}

		public ResourceCollection Resources
		{
			get { return _resources; }
		}

		#region Visitor members

		public override void Process( Report report )
		{
			foreach( Format.Font font in report.Fonts )
			{
				AddFont( font );
			}

			foreach( Format.Image image in report.Images )
			{
				AddImage( image );
			}

			foreach( Format.Brush brush in report.Brushes )
			{
				ProcessBrush( brush );
			}
		}

		public override void Process( Section.Section section )
		{
			if( section.PageNumbering != null )
				ProcessStyle( section.PageNumbering.Style );
			if( section.LineNumbering != null )
				ProcessStyle( section.LineNumbering.Style );
		}

		/// <summary>
		/// Processes the resolved text style, then the line-numbering and first-letter styles when
		/// present, then the atoms' styles. An atom's style is processed only when it is a
		/// different object from the one processed just before. A run of atoms sharing one style
		/// therefore costs one call. A style seen earlier can still be processed again, and AddFont
		/// and AddImage then find its items already present.
		/// </summary>
		public override void Process( Text.Text text )
		{
			Text.Style				style;

			style    = text.StyleResolved;
			ProcessStyle( style );
			
			if( text.LineNumbering != null )
				ProcessStyle( text.LineNumbering.Style );
			if( text.FirstLetter != null )
				ProcessStyle( text.FirstLetter.Style );

			foreach( Text.Atoms.Atom atom in text.Atoms )
			{
				// Comparing through object casts tests reference identity and bypasses any
				// equality operator Style may define.
				if( (object)style != (object)atom.Style )
				{
					style = atom.Style;
					ProcessStyle( style );
				}
			}
		}

		public override void Process( Image image )
		{
			AddImage( image.Value );
		}

		public override void Process( Metafile metafile )
		{
			AddMetafile( metafile.Value );
		}

		public override void Process( List.List list )
		{
			ProcessStyle( list.Bullets.Style );
		}

		public override void Process( QuickText.QuickText text )
		{
			AddFont( text.Font );
			ProcessBrush( text.Brush );
		}

		public override void Process( QuickList.QuickList list )
		{
			AddFont( list.Font );
			ProcessBrush( list.Brush );
		}

		public override void Process( QuickTable.TextCell cell )
		{
			AddFont( cell.Font );
			ProcessBrush( cell.Brush );
		}

		public override void Process( QuickTable.ImageCell cell )
		{
			AddImage( cell.Image );
		}

		public override void Process( ShapeClasses.Label label )
		{
			AddFont( label.Font );
			ProcessBrush( label.Brush );
		}

		public override void Process( ShapeClasses.Polygon polygon )
		{
			ProcessBrush( polygon.Brush );
		}

		public override void Process( ShapeClasses.Rectangle rectangle )
		{
			ProcessBrush( rectangle.Brush );
		}

		public override void Process( ShapeClasses.Ellipse ellipse )
		{
			ProcessBrush( ellipse.Brush );
		}

		public override void Process( ShapeClasses.Pie pie )
		{
			ProcessBrush( pie.Brush );
		}

		public override void Process( ShapeClasses.Path path )
		{
			ProcessBrush( path.Brush );
		}

		public override void Process( TOC.TOC toc )
		{
			foreach( TOC.Level level in toc.Levels )
			{
				ProcessStyle( level.Style );
			}
		}

		public override void Process( Index.Index index )
		{
			ProcessStyle( index.Alphabet.Style );
			foreach ( Index.IndexLevel level in index.Levels )
				ProcessStyle( level.Style );
		}

		#endregion

		/// <summary>
		/// Fonts not marked for embedding are skipped, so GetResource returns null for them. Ids
		/// count per type from 1: the first embedded font is 1 and the next distinct one is 2,
		/// independent of image and metafile ids.
		/// </summary>
		private void AddFont( Format.Font font )
		{
			Resource			resource;
			
			if( font.Preferences.Embed == true )
			{
				Format.ShortFontHashKey    key = new Format.ShortFontHashKey( font.Name, font.Style );

				if( _fonts.ContainsKey( key ) == false )
				{
                    // The id is taken before the dictionary Add, hence the + 1. ToStream runs once
                    // per distinct key.
                    resource = new Resource(ResourceType.Font, _fonts.Count + 1, font.ToStream());
					_resources.Add( resource );
					_fonts.Add( key, resource );
				}
			}
		}

		/// <summary>
		/// Same steps as AddFont, keyed on the image object itself; images reached through texture
		/// brushes and image cells share this numbering.
		/// </summary>
		private void AddImage( Format.Image image )
		{
			Resource			resource;

			if( image.Preferences.Embed == true )
			{
				if( _images.ContainsKey( image ) == false )
				{
                    resource = new Resource(ResourceType.Image, _images.Count + 1, image.ToStream());
					_resources.Add( resource );
					_images.Add( image, resource );
				}
			}
		}

		private void AddMetafile( Format.Metafile metafile)
		{
			Resource			resource;

			if( metafile.Preferences.Embed == true )
			{
				if( _metafiles.ContainsKey( metafile ) == false )
				{
                    resource = new Resource(ResourceType.Metafile, _metafiles.Count + 1, metafile.ToStream());
					_resources.Add( resource );
					_metafiles.Add( metafile, resource );
				}
			}
		}

		/// <summary>
		/// Only the two texture brush types carry an image. A null brush makes the switch value
		/// null, which matches no case, and other brush types add nothing.
		/// </summary>
		private void ProcessBrush (Format.Brush brush)
		{
			switch( brush?.Type )
			{
				case Format.BrushType.Texture :
					AddImage( ((Format.TextureBrush)brush).Image );
					break;

				case Format.BrushType.TextureDirect :
					AddImage( ((Format.TextureDirectBrush)brush).Image );
					break;
			}
		}

		/// <summary>
		/// A style contributes its font and, through its brush, possibly an image.
		/// </summary>
		private void ProcessStyle( Text.Style style )
		{
			AddFont( style.Font );
			ProcessBrush( style.Brush );
		}

		/// <summary>
		/// Builds the same name-and-style key as AddFont. Returns null for a font that was not
		/// embedded or never visited.
		/// </summary>
		public Resource GetResource( Format.Font font )
		{
			Format.ShortFontHashKey    key = new Format.ShortFontHashKey( font.Name, font.Style );

			if( _fonts.ContainsKey( key ) == true )
				return _fonts[key];
			return null;
		}

		public Resource GetResource( Format.Image image )
		{
			if( _images.ContainsKey( image ) == true )
				return _images[image];
			return null;
		}

		public Resource GetResource( Format.Metafile metafile)
		{
			if( _metafiles.ContainsKey( metafile ) == true )
				return _metafiles[metafile];
			return null;
		}
	}
}
