/*
 * Holds account figures (validity date, points, recent downloads, disk use, storage limits) as
 * plain read/write properties that XmlSerializer persists. The XmlIgnore properties are not
 * stored; they are recomputed on each read from the stored values, to give display strings and a
 * storage-limit check.
 */
using System;
using System.Xml.Serialization;

namespace RS.Admin.Code
{
	[Serializable]
	public class StaticInfo
	{
		DateTime validUntil;
		int points;
		int downloadedLast5DaysMB;
		decimal usedDiskSpace;
		int xxlStorageLimit;
		int unusedDeletedAfterDays;

		public int UnusedDeletedAfterDays
		{
			get { return unusedDeletedAfterDays; }
			set { unusedDeletedAfterDays = value; }
		}

        [XmlIgnore]
		public bool IsXXLStorage
		{
			// A limit of zero or less disables the check. With XXLStorageLimit 5, the threshold is
			// 5000 MB, so a UsedDiskSpace of 5200 gives true.
			get { return (XXLStorageLimitMB > 0 && usedDiskSpace >= XXLStorageLimitMB); }
		}

        [XmlIgnore]
		public int XXLStorageLimitMB
		{
			// Multiplies by 1000 rather than 1024, and has no overflow check for very large
			// limits.
			get { return XXLStorageLimit * 1000; }
		}

		public int XXLStorageLimit
		{
			get { return xxlStorageLimit; }
			set { xxlStorageLimit = value; }
		}

		public DateTime ValidUntil
		{
			get { return validUntil; }
			set { validUntil = value; }
		}

        [XmlIgnore]
		public string ValidUntilString
		{
			get { return ValidUntil.ToString(Consts.DEFAULT_DATEFORMAT, Consts.DEFAULT_FORMATPROVIDER); }
		}

		public int Points
		{
			get { return points; }
			set { points = value; }
		}

		public int DownloadedLast5DaysMB
		{
			get { return downloadedLast5DaysMB; }
			set { downloadedLast5DaysMB = value; }
		}

        [XmlIgnore]
		public string DownloadedLast5DaysMBString
		{
			get { return DownloadedLast5DaysMB + " MB"; }
		}

		public decimal UsedDiskSpace
		{
			get { return usedDiskSpace; }
			set { usedDiskSpace = value; }
		}

        [XmlIgnore]
		public string UsedDiskSpaceString
		{
			// Appends " MB" without rounding, so the decimal keeps whatever scale it was stored
			// with.
			get { return UsedDiskSpace + " MB"; }
		}
	}
}
