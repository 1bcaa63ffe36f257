namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_Hyperlink
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_Hyperlink : ISupportSetProperty
	{
		/// <summary>
		/// The string members start as empty strings and History starts as true; Id, EndSnd and
		/// HighlightClick start as null.
		/// </summary>
		public CT_Hyperlink()
		{
			InvalidUrl = "";
			Action = "";
			TgtFrame = "";
			Tooltip = "";
			History = true;
		}

		/// <summary>
		/// action
		/// </summary>
		/// <value>
		/// ST_Macroname
		/// </value>
		public string Action { get; set; }

		/// <summary>
		/// Goto ending slide when done playing
		/// </summary>
		/// <value>
		/// ST_Boolean
		/// </value>
		public bool? EndSnd { get; set; }

		/// <summary>
		/// highlightClick
		/// </summary>
		/// <value>
		/// ST_Boolean
		/// </value>
		public bool? HighlightClick { get; set; }


		/// <summary>
		/// History - hist
		/// </summary>
		/// <value>
		/// ST_Boolean
		/// </value>
		public bool? History { get; set; }

		/// <summary>
		/// id
		/// </summary>
		/// <value>
		/// ST_RelationshipId
		/// </value>
		public string Id { get; set; }

		/// <summary>
		/// invalidUrl
		/// </summary>
		/// <value>
		/// String
		/// </value>
		public string InvalidUrl { get; set; }

		/// <summary>
		/// Sound - snd
		/// </summary>
		public CT_EmbeddedWAVAudioFile Snd { get; set; }

		/// <summary>
		/// tgtFrame
		/// </summary>
		/// <value>
		/// String
		/// </value>
		public string TgtFrame { get; set; }

		/// <summary>
		/// tooltip
		/// </summary>
		/// <value>
		/// String
		/// </value>
		public string Tooltip { get; set; }
		#region ExtLst
		public object ExtLst { get; set; }
		#endregion //ExtLst

		#region ISupportSetProperty
		/// <summary>
		/// Only the extension list and the sound property are set this way; other ids are ignored.
		/// </summary>
		void ISupportSetProperty.SetProperty( ElementPropertyIds propId, object value )
		{
			switch ( propId )
			{
				case ElementPropertyIds.ExtLst:
					ExtLst = value;
					break;

				case ElementPropertyIds.Snd:
					// A value that is not an audio-file object leaves Snd null.
					Snd = value as CT_EmbeddedWAVAudioFile;
					break;

			}
		}
		#endregion //ISupportSetProperty
	}
}
