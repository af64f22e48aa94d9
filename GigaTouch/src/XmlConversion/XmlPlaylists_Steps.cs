/*
 * Holds playlist step data that `XmlSerializer` reads and writes as XML. `XmlPlaylists_Step` holds
 * a content id, media type, duration, a sound flag, a read-only lock for each of these and a list
 * of language steps. `XmlPlaylists_BaseSteps` wraps a list of steps together with length and
 * id-range attributes. `XmlPlaylists_SelectionPlayTypes` holds connection modes keyed by step
 * number. Enum and bool values reach the XML through string-typed twin properties, while the typed
 * twins carry `XmlIgnore`. `HasLocks` rolls up from language steps to steps to the step list, and
 * every copy constructor builds new lists that share their element objects with the source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml;

using static GigaTouch.GigaTouchGlobal;
using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion
{
	/// <summary>
	/// One playlist step. Each value has a matching read-only flag, and those flags are written as
	/// the optional GT*ReadOnly attributes.
	/// </summary>
	public class XmlPlaylists_Step
	{
		/// <summary>
		/// The field initializers here are always overwritten, because every constructor runs
		/// `InitXmlPlaylists_Step`. The parameterless constructor, which `XmlSerializer` uses, sets
		/// the type to None and sound to true, not Picture and false.
		/// </summary>
		private int				number				= -1;
		private int				contentId			= -1;
		private MediaType		contentType			= MediaType.Picture;
		private int				contentDuration		= 0;
		private bool			contentSound		= false;
		private bool			numberReadOnly		= false;
		private bool			contentIdReadOnly	= false;
		private bool			contentTypeReadOnly	= false;
		private bool			contentDurationReadOnly	= false;
		private bool			contentSoundReadOnly	= false;
		/// <summary>
		/// Starts as null but each constructor replaces it with a list, empty if none was given, so
		/// it is non-null unless the setter or a caller later changes it.
		/// </summary>
		private List<XmlPlaylists_LanguageStep> languageSteps	= null;
		private bool			languageStepsReadOnly		= false;

		#region properties

		[XmlAttribute("Number")]
		public int Number
		{
			set { number = value; }
			get { return number; }
		}

		[XmlAttribute("ContentId")]
		public int ContentId
		{
			set { contentId = value; }
			get { return contentId; }
		}

		/// <summary>
		/// Exposes the media type to XML as the "Type" attribute and leaves the text-to-enum
		/// mapping to `ConversionManager`. `ContentType` below is the same field without the
		/// conversion.
		/// </summary>
		[XmlAttribute("Type")]
		public string ContentTypeString
		{
			set { contentType = (MediaType)(GTGlobal.ConversionManager.MediaTypeFromString( value )); }
			get { return GTGlobal.ConversionManager.MediaTypeToString( contentType ); }
		}

		[XmlIgnore]
		public MediaType ContentType
		{
			set { contentType = value; }
			get { return contentType; }
		}
	
		[XmlAttribute("Time")]
		public int ContentDuration
		{
			set { contentDuration = value; }
			get { return contentDuration; }
		}

		/// <summary>
		/// Sound goes to XML as text through `ConversionManager`. `ContentSound` reads and writes
		/// the same bool directly.
		/// </summary>
		[XmlAttribute("Sound")]
		public string ContentSoundString
		{
			set { contentSound = GTGlobal.ConversionManager.MediaSoundFromString( value ); }
			get { return GTGlobal.ConversionManager.MediaSoundToString( contentSound ); }
		}

		[XmlIgnore]
		public bool ContentSound
		{
			set { contentSound = value; }
			get { return contentSound; }
		}
	
		[XmlAttribute("GTNumberReadOnly")]
		[DefaultValueAttribute( "false" )]
		public string NumberReadOnlyString
		{
			// Case-insensitive match: "true", "TRUE" or "True" set the lock, and any other text
			// clears it. The getter writes back `bool.ToString()`, that is "True" or "False".
			set { numberReadOnly = (value.ToUpper() == bool.TrueString.ToUpper() ); }
			get { return numberReadOnly.ToString(); }
		}

		[XmlIgnore]
		public bool NumberReadOnly
		{
			set { numberReadOnly = value; }
			get { return numberReadOnly; }
		}

		[XmlAttribute("GTContentIdReadOnly")]
		[DefaultValueAttribute( "false" )]
		public string ContentIdReadOnlyString
		{
			set { contentIdReadOnly = (value.ToUpper() == bool.TrueString.ToUpper() ); }
			get { return contentIdReadOnly.ToString(); }
		}

		[XmlIgnore]
		public bool ContentIdReadOnly
		{
			set { contentIdReadOnly = value; }
			get { return contentIdReadOnly; }
		}

		[XmlAttribute("GTContentTypeReadOnly")]
		[DefaultValueAttribute( "false" )]
		public string ContentTypeReadOnlyString
		{
			set { contentTypeReadOnly = (value.ToUpper() == bool.TrueString.ToUpper() ); }
			get { return contentTypeReadOnly.ToString(); }
		}

		[XmlIgnore]
		public bool ContentTypeReadOnly
		{
			set { contentTypeReadOnly = value; }
			get { return contentTypeReadOnly; }
		}

		[XmlAttribute("GTContentTimeReadOnly")]
		[DefaultValueAttribute( "false" )]
		public string ContentDurationReadOnlyString
		{
			set { contentDurationReadOnly = (value.ToUpper() == bool.TrueString.ToUpper() ); }
			get { return contentDurationReadOnly.ToString(); }
		}

		[XmlIgnore]
		public bool ContentDurationReadOnly
		{
			set { contentDurationReadOnly = value; }
			get { return contentDurationReadOnly; }
		}

		[XmlAttribute("GTContentSoundReadOnly")]
		[DefaultValueAttribute( "false" )]
		public string ContentSoundReadOnlyString
		{
			set { contentSoundReadOnly = (value.ToUpper() == bool.TrueString.ToUpper() ); }
			get { return contentSoundReadOnly.ToString(); }
		}

		[XmlIgnore]
		public bool ContentSoundReadOnly
		{
			set { contentSoundReadOnly = value; }
			get { return contentSoundReadOnly; }
		}

		[XmlElement( "LanguageStep" )]
		public List<XmlPlaylists_LanguageStep> LanguageSteps
		{
			// Stores a new list holding the same `LanguageStep` objects, so adding to or removing
			// from the caller's list later does not change this step, but edits to shared items
			// do.
			set { languageSteps = new List<XmlPlaylists_LanguageStep>( value ); }
			get { return languageSteps;	}
		}

		[XmlAttribute("GTLanguageStepsReadOnly")]
		[DefaultValueAttribute( "false" )]
		public string LanguageStepsReadOnlyString
		{
			set { languageStepsReadOnly = (value.ToUpper() == bool.TrueString.ToUpper() ); }
			get { return languageStepsReadOnly.ToString(); }
		}

		[XmlIgnore]
		public bool LanguageStepsReadOnly
		{
			set { languageStepsReadOnly = value; }
			get { return languageStepsReadOnly; }
		}

		[XmlIgnore]
		public bool HasLocks
		{
			get
			{
				// The non-short-circuit `|` combines all six own lock flags before the language
				// steps are checked.
				bool lRet	= numberReadOnly | contentIdReadOnly | contentTypeReadOnly | contentDurationReadOnly | contentSoundReadOnly | languageStepsReadOnly;

				if( !lRet && languageSteps != null )
				{
					// Stops at the first locked language step. For example, with no own locks and
					// language steps [unlocked, locked, unlocked], it checks indexes 0 and 1 and
					// returns true without reading index 2.
					for ( int i=0; i<languageSteps.Count && !lRet; i++ )
					{
						lRet	= languageSteps[i].HasLocks;
					}
				}

				return lRet;
			}
		}
		#endregion

		/// <summary>
		/// Used by `XmlSerializer` before it applies the attributes it finds, so any attribute
		/// missing from the XML keeps these values: number -1, id -1, type None, time 0, sound
		/// true, no locks.
		/// </summary>
		public XmlPlaylists_Step()
		{
			InitXmlPlaylists_Step( -1,
								   false,
								   -1,
								   false,
								    MediaType.None,
								   false,
								   0,
								   false,
								   true,
								   false,
								   null,
								   false );
		}

		public XmlPlaylists_Step( int pNumber )
		{
			InitXmlPlaylists_Step( pNumber,
								   false,
								   -1,
								   false,
								   MediaType.None,
								   false,
								   0,
								   false,
								   true,
								   false,
								   null,
								   false );
		}

		/// <summary>
		/// Sets the content values with every lock cleared and an empty language-step list.
		/// </summary>
		public XmlPlaylists_Step( int pNumber, int pContentId, MediaType pContentType, int pContentTime, bool pContentSound )
		{
			InitXmlPlaylists_Step( pNumber,
								   false,
								   pContentId,
								   false,
								   pContentType,
								   false,
								   pContentTime,
								   false,
								   pContentSound,
								   false,
								   null,
								   false  );
		}

		public XmlPlaylists_Step( int pNumber, bool pNumberRO, int pContentId, bool pContentIdRO, MediaType pContentType, bool pContentTypeRO, int pContentTime, bool pContentTimeRO, bool pContentSound, bool pContentSoundRO )
		{
			InitXmlPlaylists_Step( pNumber,
								   pNumberRO,
								   pContentId,
								   pContentIdRO,
								   pContentType,
								   pContentTypeRO,
								   pContentTime,
								   pContentTimeRO,
								   pContentSound,
								   pContentSoundRO,
								   null,
								   false );
		}

		/// <summary>
		/// The only public constructor apart from the copy constructor that accepts language steps.
		/// The list is copied inside `InitXmlPlaylists_Step`.
		/// </summary>
		public XmlPlaylists_Step( int pNumber, bool pNumberRO, int pContentId, bool pContentIdRO, MediaType pContentType, bool pContentTypeRO, int pContentTime, bool pContentTimeRO, bool pContentSound, bool pContentSoundRO, List<XmlPlaylists_LanguageStep> pLanguageSteps, bool pLanguageStepsRO )
		{
			InitXmlPlaylists_Step( pNumber,
								   pNumberRO,
								   pContentId,
								   pContentIdRO,
								   pContentType,
								   pContentTypeRO,
								   pContentTime,
								   pContentTimeRO,
								   pContentSound,
								   pContentSoundRO,
								   pLanguageSteps,
								   pLanguageStepsRO );
		}

		/// <summary>
		/// Shared by all constructors, so each field is assigned here whatever the field
		/// initializers say. A null `pLanguageSteps` becomes an empty list instead of staying null.
		/// </summary>
		private void InitXmlPlaylists_Step( int pNumber, bool pNumberRO, int pContentId, bool pContentIdRO, MediaType pContentType, bool pContentTypeRO, int pContentTime, bool pContentTimeRO, bool pContentSound, bool pContentSoundRO, List<XmlPlaylists_LanguageStep> pLanguageSteps, bool pLanguageStepsRO )
		{
			number					= pNumber;
			numberReadOnly			= pNumberRO;

			contentId				= pContentId;
			contentIdReadOnly		= pContentIdRO;

			contentType				= pContentType;
			contentTypeReadOnly		= pContentTypeRO;

			contentDuration			= pContentTime;
			contentDurationReadOnly	= pContentTimeRO;

			contentSound			= pContentSound;
			contentSoundReadOnly	= pContentSoundRO;

			if( pLanguageSteps != null )
			{
				languageSteps		= new List<XmlPlaylists_LanguageStep>( pLanguageSteps );
			}
			else
			{
				languageSteps		= new List<XmlPlaylists_LanguageStep>();
			}
			languageStepsReadOnly	= pLanguageStepsRO;
		}

		/// <summary>
		/// Copies values and locks through the public properties. The language-step list is new but
		/// its items are the same objects as in `pCopy`, and a null `pCopy` gives the parameterless
		/// defaults.
		/// </summary>
		public XmlPlaylists_Step( XmlPlaylists_Step pCopy )
		{
			if( pCopy != null )
			{
				InitXmlPlaylists_Step( pCopy.Number,
									   pCopy.NumberReadOnly,
									   pCopy.ContentId,
									   pCopy.ContentIdReadOnly,
									   pCopy.ContentType,
									   pCopy.ContentTypeReadOnly,
									   pCopy.ContentDuration,
									   pCopy.ContentDurationReadOnly,
									   pCopy.ContentSound,
									   pCopy.ContentSoundReadOnly,
									   pCopy.LanguageSteps,
									   pCopy.LanguageStepsReadOnly );
			}
			else
			{
				InitXmlPlaylists_Step( -1,
									   false,
									   -1,
									   false,
									   MediaType.None,
									   false,
									   0,
									   false,
									   true,
									   false,
									   null,
									   false );
			}
		}
	
		public override string ToString()
		{
			return this.ToString( 0 );
		}

		/// <summary>
		/// Builds a two-line debug text, for example "Number=3(RO) " then "Content:Id=7,
		/// Type=Video, Time=10; Sound=True" at the given indent, with "(RO) " after each locked
		/// value.
		/// </summary>
		public string ToString( int tabLevel )
		{
			String lRet	= "";

			lRet	= lRet + GTGlobal.StringManager.AddTab( tabLevel ) + "Number=" + number.ToString() + (numberReadOnly ? "(RO) " : "") + Environment.NewLine;
			lRet	= lRet + GTGlobal.StringManager.AddTab( tabLevel ) + "Content:Id=" + contentId.ToString() + (contentIdReadOnly ? "(RO) " : "") + ", Type=" + contentType.ToString() + (contentTypeReadOnly ? "(RO) " : "") + ", Time=" + contentDuration.ToString() + (contentDurationReadOnly ? "(RO) " : "") + "; "
													 + "Sound=" + contentSound.ToString() + (contentSoundReadOnly ? "(RO) " : "");

			if( languageSteps != null )
			{
				// Language steps are printed one indent deeper, each followed by ", ". The text
				// stays open-ended and is not closed with a newline.
				lRet	= lRet + Environment.NewLine + GTGlobal.StringManager.AddTab( tabLevel ) + "LanguageSteps:";
				for ( int i=0; i<languageSteps.Count; i++ )
				{
					lRet	= lRet + languageSteps[i].ToString( tabLevel + 1 ) + ", ";
				}
			}
							
			return lRet;
		}
	}
	
	/// <summary>
	/// Links a step number to a content connection mode from `editorPlaylists`, with one read-only
	/// lock for the whole entry.
	/// </summary>
	public class XmlPlaylists_SelectionPlayType
	{
		private int											id				= -1;
		private Editors.editorPlaylists.ContentConnectionMode	connection		= Editors.editorPlaylists.ContentConnectionMode.Direct;
		private bool										readOnly		= false;
		
		#region properties

		/// <summary>
		/// The C# name is `Id` but the XML attribute is "Number".
		/// `XmlPlaylists_SelectionPlayTypes.GetConnection` matches step numbers against this value.
		/// </summary>
		[XmlAttribute("Number")]
		public int Id
		{
			set { id = value; }
			get { return id; }
		}

		[XmlAttribute("Type")]
		public string ConnectionString
		{
			// The mode is converted to and from text by `ConversionManager`. `Connection` below
			// reads and writes the same field as the enum.
			set { connection = (Editors.editorPlaylists.ContentConnectionMode)(GTGlobal.ConversionManager.SelectionPlayConnectionModeFromString( value )); }
			get { return GTGlobal.ConversionManager.SelectionPlayConnectionModeToString( connection ); }
		}

		[XmlIgnore]
		public Editors.editorPlaylists.ContentConnectionMode Connection
		{
			set { connection = value; }
			get { return connection; }
		}

		[XmlAttribute("GTReadOnly")]
		[DefaultValueAttribute( "false" )]
		public string ReadOnlyString
		{
			// Case-insensitive: only text equal to "true" ignoring case sets the lock.
			set { readOnly = (value.ToUpper() == bool.TrueString.ToUpper() ); }
			get { return readOnly.ToString(); }
		}

		[XmlIgnore]
		public bool ReadOnly
		{
			set { readOnly = value; }
			get { return readOnly; }
		}

		/// <summary>
		/// This type has a single lock, so `HasLocks` simply mirrors `ReadOnly`.
		/// </summary>
		[XmlIgnore]
		public bool HasLocks
		{
			get
			{
				return readOnly;
			}
		}
		#endregion

		public XmlPlaylists_SelectionPlayType()
		{
			InitXmlPlaylists_SelectionPlay( -1,
											Editors.editorPlaylists.ContentConnectionMode.Direct,
											false );
		}

		public XmlPlaylists_SelectionPlayType( int pId, Editors.editorPlaylists.ContentConnectionMode pConnection )
		{
			InitXmlPlaylists_SelectionPlay( pId,
											pConnection,
											false );
		}

		public XmlPlaylists_SelectionPlayType( int pId, Editors.editorPlaylists.ContentConnectionMode pConnection, bool pReadOnly )
		{
			InitXmlPlaylists_SelectionPlay( pId,
											pConnection,
											pReadOnly );
		}

		private void InitXmlPlaylists_SelectionPlay( int pId, Editors.editorPlaylists.ContentConnectionMode pConnection, bool pReadOnly )
		{
			id			= pId;
			connection	= pConnection;
			readOnly	= pReadOnly;
		}

		/// <summary>
		/// A null `pCopy` gives the same defaults as the parameterless constructor: id -1, Direct,
		/// unlocked.
		/// </summary>
		public XmlPlaylists_SelectionPlayType( XmlPlaylists_SelectionPlayType pCopy )
		{
			if( pCopy != null )
			{
				InitXmlPlaylists_SelectionPlay( pCopy.Id, pCopy.Connection, pCopy.ReadOnly );
			}
			else
			{
				InitXmlPlaylists_SelectionPlay( -1, Editors.editorPlaylists.ContentConnectionMode.Direct, false );
			}
		}
	
		public override string ToString()
		{
			return this.ToString( 0 );
		}

		public string ToString( int tabLevel )
		{
			String lRet	= "";

			// The "(RO) " marker is placed before the tab indent, not after it.
			lRet	+= readOnly ? "(RO) " : "";
			lRet	= lRet + GTGlobal.StringManager.AddTab( tabLevel ) + "Id=" + id.ToString() + ", Connection=" + connection.ToString();

			return lRet;
		}
	}

	/// <summary>
	/// An ordered list of steps with list-wide attributes for length, maximum length, id range and
	/// a language-step content offset, plus one lock for the whole list.
	/// </summary>
	public class XmlPlaylists_BaseSteps
	{
		private List<XmlPlaylists_Step>	steps					= null;
		/// <summary>
		/// Stored separately from `steps.Count`. Only the `pIdMin`/`pIdMax` constructor derives it
		/// from the list, while the other constructors and the XML setter take it as given.
		/// </summary>
		private int						length					= 0;
		private int						maxLength				= 0;
		private int						idMin					= -1;
		private int						idMax					= -1;
		/// <summary>
		/// Within these classes this value is only stored, serialized and printed.
		/// </summary>
		private int						languageStepContentOffset = 0;
		private bool					readOnly				= false;

		#region properties

		[XmlElement( "Step" )]
		public List<XmlPlaylists_Step> Steps
		{
			// Keeps a new list of the same step objects, so the caller's list can change
			// afterwards without affecting this one.
			set { steps = new List<XmlPlaylists_Step>( value ); }
			get { return steps; }
		}

		[XmlAttribute("Length")]
		public int Length
		{
			set { length = value; }
			get { return length; }
		}

		[XmlAttribute("MaxLength")]
		public int MaxLength
		{
			set { maxLength = value; }
			get { return maxLength; }
		}

		[XmlAttribute("IdMin")]
		public int IdMin
		{
			set { idMin = value; }
			get { return idMin; }
		}

		[XmlAttribute("IdMax")]
		public int IdMax
		{
			set { idMax = value; }
			get { return idMax; }
		}

		[XmlAttribute("LanguageStepContentOffset")]
		public int LanguageStepContentOffset
		{
			set { languageStepContentOffset = value; }
			get { return languageStepContentOffset; }
		}

		/// <summary>
		/// Each of these four projections builds a new list in step order, so index i matches
		/// `steps[i]`. Changing a returned list does not change the steps, and a null `steps` gives
		/// an empty list.
		/// </summary>
		[XmlIgnore]
		public List<MediaType> Types
		{
			get
			{
				List<MediaType>	lRet	= new List<MediaType>();
				if( steps != null )
				{
					for( int i=0; i<steps.Count; i++ )
					{
						lRet.Add( steps[i].ContentType );
					}
				}

				return lRet;
			}
		}

		[XmlIgnore]
		public List<int> Ids
		{
			get
			{
				List<int>	lRet	= new List<int>();
				if( steps != null )
				{
					for( int i=0; i<steps.Count; i++ )
					{
						lRet.Add( steps[i].ContentId );
					}
				}

				return lRet;
			}
		}

		[XmlIgnore]
		public List<int> Times
		{
			get
			{
				List<int>	lRet	= new List<int>();
				if( steps != null )
				{
					for( int i=0; i<steps.Count; i++ )
					{
						lRet.Add( steps[i].ContentDuration );
					}
				}

				return lRet;
			}
		}

		[XmlIgnore]
		public List<bool> Sounds
		{
			get
			{
				List<bool>	lRet	= new List<bool>();
				if( steps != null )
				{
					for( int i=0; i<steps.Count; i++ )
					{
						lRet.Add( steps[i].ContentSound );
					}
				}

				return lRet;
			}
		}

		/// <summary>
		/// Counts the steps actually held, which can differ from the `Length` attribute. `steps` is
		/// non-null after every constructor, so this works on an unchanged instance.
		/// </summary>
		[XmlIgnore]
		public int Count
		{
			get
			{
				return Steps.Count;
			}
		}

		[XmlAttribute("GTReadOnly")]
		[DefaultValueAttribute( "false" )]
		public string ReadOnlyString
		{
			// Case-insensitive match against "true"; any other text clears the lock.
			set { readOnly = (value.ToUpper() == bool.TrueString.ToUpper() ); }
			get { return readOnly.ToString(); }
		}

		[XmlIgnore]
		public bool ReadOnly
		{
			set { readOnly = value; }
			get { return readOnly; }
		}

		[XmlIgnore]
		public bool HasLocks
		{
			get
			{
				// True if the list itself is locked or any step reports a lock, counting locks on
				// its language steps. The loop stops at the first locked step.
				bool lRet	= readOnly;

				if( !lRet && steps != null )
				{
					for ( int i=0; i<steps.Count && !lRet; i++ )
					{
						lRet	= steps[i].HasLocks;
					}
				}

				return lRet;
			}
		}
		#endregion

		public XmlPlaylists_BaseSteps()
		{
			// Defaults used by `XmlSerializer` and by the null copy: length 0, max length 32, id
			// range -1..-1, offset 0, empty list, unlocked.
			InitXmlPlaylists_BaseSteps( 0,
										32,
										-1,
										-1,
										0,
										null,
										false );
		}

		/// <summary>
		/// Derives `Length` from the list. For example, 5 steps give `Length` 5 and `MaxLength` 32,
		/// and a null list gives `Length` 0 with an empty list.
		/// </summary>
		public XmlPlaylists_BaseSteps( int pIdMin, int pIdMax, int pLanguageStepContentOffset, List<XmlPlaylists_Step> pSteps )
		{
			if( pSteps != null )
			{
				InitXmlPlaylists_BaseSteps( pSteps.Count,
											32,
											pIdMin,
											pIdMax,
											pLanguageStepContentOffset,
											pSteps,
											false );
			}
			else
			{
				InitXmlPlaylists_BaseSteps( 0,
											32,
											pIdMin,
											pIdMax,
											pLanguageStepContentOffset,
											null,
											false );
			}
		}

		/// <summary>
		/// `pLength` and `pMaxLength` are stored as given, and no check ties them to
		/// `pSteps.Count`.
		/// </summary>
		public XmlPlaylists_BaseSteps( int pLength, int pMaxLength, int pIdMin, int pIdMax, int pLanguageStepContentOffset, List<XmlPlaylists_Step> pSteps )
		{
			InitXmlPlaylists_BaseSteps( pLength,
										pMaxLength,
										pIdMin,
										pIdMax,
										pLanguageStepContentOffset,
										pSteps,
										false );
		}

		public XmlPlaylists_BaseSteps( int pLength, int pMaxLength, int pIdMin, int pIdMax, int pLanguageStepContentOffset, List<XmlPlaylists_Step> pSteps, bool pReadOnly )
		{
			InitXmlPlaylists_BaseSteps( pLength,
										pMaxLength,
										pIdMin,
										pIdMax,
										pLanguageStepContentOffset,
										pSteps,
										pReadOnly );
		}

		/// <summary>
		/// All constructors end here. A null `pSteps` becomes an empty list, otherwise a new list
		/// holding the same step objects.
		/// </summary>
		private void InitXmlPlaylists_BaseSteps( int pLength, int pMaxLength, int pIdMin, int pIdMax, int pLanguageStepContentOffset, List<XmlPlaylists_Step> pSteps, bool pReadOnly )
		{
			length					= pLength;
			maxLength				= pMaxLength;
			idMin					= pIdMin;
			idMax					= pIdMax;
			languageStepContentOffset = pLanguageStepContentOffset;
			readOnly				= pReadOnly;

			if( pSteps != null )
			{
				steps				= new List<XmlPlaylists_Step>( pSteps );
			}
			else
			{
				steps				= new List<XmlPlaylists_Step>();
			}
		}

		/// <summary>
		/// The step list is new but its `XmlPlaylists_Step` objects are shared with `pCopy`, so
		/// editing a step through one object shows in the other.
		/// </summary>
		public XmlPlaylists_BaseSteps( XmlPlaylists_BaseSteps pCopy )
		{
			if( pCopy != null )
			{
				InitXmlPlaylists_BaseSteps( pCopy.Length,
											pCopy.MaxLength,
											pCopy.IdMin,
											pCopy.IdMax,
											pCopy.LanguageStepContentOffset,
											pCopy.Steps,
											pCopy.ReadOnly );
			}
			else
			{
				InitXmlPlaylists_BaseSteps( 0,
											32,
											-1,
											-1,
											0,
											null,
											false );
			}
		}
	
		public override string ToString()
		{
			return this.ToString( 0 );
		}

		public string ToString( int tabLevel )
		{
			String lRet	= "";

			// The header line shows the list attributes, starting with "(RO) " when the list is
			// locked.
			lRet	= lRet + GTGlobal.StringManager.AddTab( tabLevel ) + (readOnly ? "(RO) " : "") + "Length=" + length.ToString() + ", MaxLength=" + maxLength.ToString() + ", IdMin=" + idMin.ToString() + ", IdMax=" + idMax.ToString() + ", LanguageStepContentOffset=" + languageStepContentOffset.ToString() + Environment.NewLine;

			if( steps != null )
			{
				// "Steps" is followed directly by each step's text at one deeper indent, with no
				// separator added between steps.
				lRet	= lRet + GTGlobal.StringManager.AddTab( tabLevel ) + "Steps";
				foreach ( XmlPlaylists_Step step in steps )
				{
					lRet	+= step.ToString( tabLevel + 1 );
				}
			}

			return lRet;
		}
	}

	/// <summary>
	/// The set of selection-play connections, one entry per step number, read from repeated
	/// `SelectionPlayType` elements.
	/// </summary>
	public class XmlPlaylists_SelectionPlayTypes
	{
		private List<XmlPlaylists_SelectionPlayType>	types		= null;
		
		#region properties

		[XmlElement( "SelectionPlayType" )]
		public List<XmlPlaylists_SelectionPlayType> Types
		{
			// Stores a new list of the same entry objects.
			set { types = new List<XmlPlaylists_SelectionPlayType>( value ); }
			get { return types; }
		}

		[XmlIgnore]
		public bool HasLocks
		{
			get
			{
				// False unless some entry is locked, and the loop stops at the first locked entry.
				bool lRet	= false;

				if( !lRet && types != null )
				{
					for( int i=0; i<types.Count && !lRet; i++ )
					{
						lRet	= types[i].HasLocks;
					}
				}

				return lRet;
			}
		}
		#endregion

		public XmlPlaylists_SelectionPlayTypes()
		{
			InitXmlPlaylists_SelectionPlayTypes( null );
		}

		public XmlPlaylists_SelectionPlayTypes( List<XmlPlaylists_SelectionPlayType> pTypes )
		{
			InitXmlPlaylists_SelectionPlayTypes( pTypes );
		}

		/// <summary>
		/// A null `pTypes` becomes an empty list, so `types` is non-null after construction.
		/// </summary>
		private void InitXmlPlaylists_SelectionPlayTypes( List<XmlPlaylists_SelectionPlayType> pTypes )
		{
			if( pTypes != null )
			{
				types		= new List<XmlPlaylists_SelectionPlayType>( pTypes );
			}
			else
			{
				types		= new List<XmlPlaylists_SelectionPlayType>();
			}
		}

		public XmlPlaylists_SelectionPlayTypes( XmlPlaylists_SelectionPlayTypes pCopy )
		{
			if( pCopy != null )
			{
				// Builds a new list with the same entry objects as `pCopy`, so editing one entry
				// shows in both collections.
				types		= new List<XmlPlaylists_SelectionPlayType>( pCopy.Types );
			}
			else
			{
				InitXmlPlaylists_SelectionPlayTypes( null );
			}
		}
	
		public override string ToString()
		{
			return this.ToString( 0 );
		}

		public string ToString( int tabLevel )
		{
			String lRet	= "";

			if( types != null )
			{
				lRet	= lRet + GTGlobal.StringManager.AddTab( tabLevel ) + "SelectionPlayTypes";
				foreach ( XmlPlaylists_SelectionPlayType type in types )
				{
					lRet	+= type.ToString( tabLevel + 1 );
				}
			}

			return lRet;
		}

		/// <summary>
		/// Looks up the entry for a step number by matching the XML "Number" attribute stored in
		/// `Id`.
		/// </summary>
		public XmlPlaylists_SelectionPlayType GetConnection( int pStepNumber )
		{
			XmlPlaylists_SelectionPlayType lRet	= null;

			if( types != null )
			{
				// `List.Find` returns the first match in list order, so with duplicate numbers the
				// earlier entry wins. With no match the result is null, which callers must handle.
				lRet	= types.Find( delegate( XmlPlaylists_SelectionPlayType t ) { return t.Id == pStepNumber; } );
			}

			return lRet;
		}
	}
}
