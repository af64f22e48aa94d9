/*
 * Describes one animation media entry for XML serialization, extending XmlCommon_Media with a
 * cache flag. The flag is stored as text in the Cache attribute and exposed as a bool through
 * Cache, so both views read and write the same field. The non-copying constructors call
 * Init_XmlCommon_Animation, which sets Type to Animation, stores the cache flag and passes the
 * shared fields to the base initializer. The copy constructor instead copies each property from a
 * non-null source.
 */
using System;
using System.Runtime;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

namespace GigaTouch.XmlConversion
{
	public class XmlCommon_Animation : XmlCommon_Media
	{
		#region Public properties

		private string cache = "No";
		[XmlAttribute("Cache")]
		public string StringCache
		{
			get
			{
				return cache;
			}
			set
			{
				cache = value;
			}
		}

		/// <summary>
		/// Overridden only to attach a different XmlAttribute, so the base Group value is written
		/// and read under the name AnimationGroup.
		/// </summary>
		[XmlAttribute("AnimationGroup")]
		public override string Group
		{
			get
			{
				return base.Group;
			}
			set
			{
				base.Group = value;
			}
		}

		/// <summary>
		/// The match ignores case: "yes", "True" or "ok" give true, while any other text, such as
		/// "1" or "", gives false. Setting writes "Yes" or "No", so a value like "TRUE" read from
		/// XML is rewritten as "Yes".
		/// </summary>
		[XmlIgnore]
		public bool Cache
		{
			get
			{
				string sTmp = "";
				sTmp = this.cache.ToUpper();
				return ((sTmp == "YES") || (sTmp == "TRUE") || (sTmp == "OK"));
			}
			set
			{
				this.cache = (value ? "Yes" : "No");
			}
		}

		#endregion

		#region Constructor

		public XmlCommon_Animation()
		{
			Init_XmlCommon_Animation(-1, "", "All", false, false);
		}
		public XmlCommon_Animation(int pId, string pRelativeFileName, string pAnimationGroup, bool pCache, bool pReadOnly)
		{
			Init_XmlCommon_Animation(pId, pRelativeFileName, pAnimationGroup, pCache, pReadOnly);
		}
		public XmlCommon_Animation(GigaTouchGlobal.MediaType pType, int pId, string pRelativeFileName, string pAnimationGroup, bool pCache, bool pReadOnly, string pPath_Linux, string pPath_Repository, string pPath_Unpacked, GigaTouchGlobal.MediaLocation pLocation)
		{
			Init_XmlCommon_Animation(pId, pRelativeFileName, pAnimationGroup, pCache, pReadOnly, pPath_Linux, pPath_Repository, pPath_Unpacked, pLocation);
		}
		public XmlCommon_Animation(XmlCommon_Animation pCopy)
		{
			if (pCopy != null)
			{
		Id = pCopy.Id;
		RelativeFileName = pCopy.RelativeFileName;
		Group = pCopy.Group;
		cache = pCopy.StringCache;
		ReadOnly = pCopy.ReadOnly;
		DesignWidth = pCopy.DesignWidth;;
		DesignHeight = pCopy.DesignHeight;
		Path_Linux = pCopy.Path_Linux;
		Path_Repository = pCopy.Path_Repository;
		Path_Unpacked = pCopy.Path_Unpacked;
		FileLocation = pCopy.FileLocation;
		DataLocation = pCopy.DataLocation;
		BytesOnDisk = pCopy.BytesOnDisk;
		SizeOnDisk = pCopy.SizeOnDisk;
		SizeOnDiskUm = pCopy.SizeOnDiskUm;
		FileFoundOnDisk = pCopy.FileFoundOnDisk;
		Status = pCopy.Status;
				Type = pCopy.Type;
				// Builds a thumbnail at the source thumbnail's size with LoadThumb rather than
				// sharing the source Thumb object. It runs last, after the path and location
				// fields have been copied from the source.
				if (pCopy.Thumb != null) Thumb = LoadThumb(FullFileName, pCopy.Thumb.Width, pCopy.Thumb.Height);
			}
			else
			{
				Init_XmlCommon_Animation(-1, "", "All", false, false);
			}
		}

		public void Init_XmlCommon_Animation(int pId, string pRelativeFileName, string pMediaGroup, bool pCache, bool pReadOnly)
		{
			Type = GigaTouchGlobal.MediaType.Animation;
			Cache = pCache;
			Init_XmlCommon_Media(GigaTouchGlobal.MediaType.Animation, pId, pRelativeFileName, pMediaGroup, pReadOnly);
		}
		public void Init_XmlCommon_Animation(int pId, string pRelativeFileName, string pMediaGroup, bool pCache, bool pReadOnly, string pPath_Linux, string pPath_Repository, string pPath_Unpacked, GigaTouchGlobal.MediaLocation pLocation)
		{
			Type = GigaTouchGlobal.MediaType.Animation;
			Cache = pCache;
			Init_XmlCommon_Media(GigaTouchGlobal.MediaType.Animation, pId, pRelativeFileName, pMediaGroup, -1, -1, pReadOnly, pPath_Linux, pPath_Repository, pPath_Unpacked, pLocation);
		}

		#endregion

		public override string ToString()
		{
			return (ToString(0));
		}

		/// <summary>
		/// Appends the raw Cache text to the base description at the same indent level.
		/// </summary>
		public string ToString(int tabLevel)
		{
			return ((base.ToString(tabLevel) + " Cache=" + StringCache));
		}
	}
}
