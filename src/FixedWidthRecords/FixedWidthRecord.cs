/*
 * Maps a fixed-width text line to named string fields by slicing it at constant offsets. Parse
 * keeps the original line in RawRecord, which ApplyChange edits and ToString returns, while
 * BuildLine assembles a new line from the parsed fields.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace FixedWidthRecords
{
   class FixedWidthRecord : preface_ssr.domaine.RSF_ACE_SSR
   {
      public const int ReferenceStart = 30;
      public const int TypeCodeStart = 12;
      public const int SuffixStart = 25;
      public const int DateStart = 48;
      public const int StatusStart = 10;
      public const int CategoryStart = 11;
      public const int SpareStart = 8;
      public const int ReservedStart = 30;
      public const int ChannelStart = 57;
      public const int AmountStart = 65;

      public string ReferenceCode;
		public string ReferenceNumber;
		public string TypeCode;
		public string Suffix;
		public string DateValue;
		public string Status;
		public string ChannelCode;
		public string AmountValue;
		public string Category;
		public string RawRecord;

      /// <summary>
      /// Any slice past the end of the line, or a null line, throws inside the try and yields null
      /// rather than a partial record.
      /// </summary>
      public static FixedWidthRecord Parse( string line )
		{
			try
			{
            var mr = new FixedWidthRecord();

            mr.ReferenceNumber = line.Substring( ReferenceStart, 9 );
            // ReferenceCode is the last 8 of the 9 characters read into ReferenceNumber: offsets
            // 31 through 38, against 30 through 38.
            mr.ReferenceCode = line.Substring( ReferenceStart + 1, 8 );
            mr.TypeCode = line.Substring( TypeCodeStart, 13 );
            mr.Suffix = line.Substring( SuffixStart, 2 );
            mr.DateValue = line.Substring( DateStart, 8 );
            mr.Status = line.Substring( StatusStart, 1 );
            mr.ChannelCode = line.Substring( ChannelStart, 8 );
            mr.AmountValue = line.Substring( AmountStart, 8 );
            mr.Category = line.Substring( CategoryStart, 1 ).ToUpper();
            mr.RawRecord = line;

            return mr;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// The output depends only on the field values, not on RawRecord, and any failure returns
		/// an empty string.
		/// </summary>
		public string BuildLine()
		{
          var sb = new StringBuilder();
         try
            {
               sb.Remove( 0, sb.Length );
               sb.Append( TypeCode );
               sb.Append( Suffix );
               sb.Append( string.Empty.PadLeft( 2 ) );
               sb.Append( DateValue );
               sb.Append( Status );
               sb.Append( Resources.StringTable.GetString(26854) );
               sb.Append( Resources.StringTable.GetString(26898) );
               sb.Append( string.Empty.PadLeft( 103 ) );
            return sb.ToString();
				}
				catch ( Exception )
				{
					return string.Empty;
				}
		}

		/// <summary>
		/// The value is inserted without a length check, so the line keeps its length only if the
		/// value has 9 characters for the reference or 1 for the status. The parsed fields are not
		/// updated, an unmatched field changes nothing, and an exception empties RawRecord.
		/// </summary>
		public void ApplyChange( string field, string value )
		{
			string updated = RawRecord;
			try
			{
				if( field == Resources.StringTable.GetString(26910) )
				{
					updated = RawRecord.Remove( ReferenceStart, 9 ).Insert( ReferenceStart, value );
				}
				else if( field == Resources.StringTable.GetString(26934) )
				{
					updated = RawRecord.Remove( StatusStart, 1 ).Insert( StatusStart, value );
				}
				RawRecord = updated;
			}
			catch
			{
				RawRecord = string.Empty;
			}
		}

		public override string ToString()
		{
			return RawRecord;
		}
	}
}
