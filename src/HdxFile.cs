/*
 * Holds the properties of one document file as plain get/set fields, plus a few computed read-only
 * views: the staff name cut out of the tilde-separated HDX file name, and the two millisecond
 * timestamps turned into local date-time strings by Utils. ToString returns Filename, so controls
 * that display these objects through ToString show the file name.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace AldaVio
{
    public class HdxFile
    {      
        string _filename;
        string _fullPath;  
        string _hdxFilename;
        string _isPrivate;
        string _staffGuid;
        /// <summary>
        /// _lastUpdateTimestamp and _checkinTimestamp are milliseconds, the unit that
        /// Utils.GetLocalDateTimeFromMilSeconds takes.
        /// </summary>
        long _lastUpdateTimestamp;
        string _associatedMatterName;
        string _associatedMatterGuid;
        string _fileDescription;
        string _attachmentGUID;
        /// <summary>
        /// Both times begin at DateTime.MinValue: _startTime explicitly, _endTime as the default
        /// value of DateTime.
        /// </summary>
        DateTime _startTime = DateTime.MinValue;
        DateTime _endTime;
        string _docTypeGUID;
        string _docSubtypeGUID;
        bool _isTemplate;  
        /// <summary>
        /// Null until a list is assigned through VersionList.
        /// </summary>
        ArrayList _versionList;
        string _batesStamp;
        long _checkinTimestamp;        
        string _revisionAttachmentGuid;
        string _revisionAttachemntName;     
        string _versionDetail;             
   
        public string Filename
        {
            get { return _filename; }
            set { _filename = value; }
        }

        /// <summary>
        /// Returns the text between the third and fourth '~' of HdxFilename; for "a~b~c~Jo~d" the
        /// tildes sit at 1, 3, 5 and 8, so the 2 characters from index 6, "Jo", come back. A null
        /// HdxFilename throws NullReferenceException.
        /// </summary>
        public string StaffName
        {
            get
            {
                int p1 = this._hdxFilename.IndexOf("~", 0);
                int p2 = this._hdxFilename.IndexOf("~", p1 + 1);
                int p3 = this._hdxFilename.IndexOf("~", p2 + 1);
                int p4 = this._hdxFilename.IndexOf("~", p3 + 1);
                return this._hdxFilename.Substring(p3 + 1, p4 - p3 - 1);
            }
        }
        public string FullPath
        {
            get { return _fullPath; }
            set { _fullPath = value; }
        }

        public string HdxFilename
        {
            get { return _hdxFilename; }
            set { _hdxFilename = value; }
        }

        public string IsPrivate
        {
            get { return _isPrivate; }
            set { _isPrivate = value; }
        }

        public string StaffGuid
        {
            get { return _staffGuid; }
            set { _staffGuid = value; }
        }
         
        public long LastUpdateTimestamp
        {
            get { return _lastUpdateTimestamp; }
            set { _lastUpdateTimestamp = value;}
        }
        public string LastUpdateTimestampString
        {
            // Converted on every read and formatted with DateTime.ToString, which uses the current
            // culture's default pattern.
            get { return Utils.GetLocalDateTimeFromMilSeconds(this._lastUpdateTimestamp).ToString(); }
        }

        public string AssociatedMatterName
        {
            get { return _associatedMatterName; }
            set { _associatedMatterName = value; }
        }

        public string AssociatedMatterGuid
        {
            get { return _associatedMatterGuid; }
            set { _associatedMatterGuid = value; }
        }

        public string FileDescription
        {
            get { return _fileDescription; }
            set { _fileDescription = value; }
        }

        public string AttachmentGUID
        {
            get { return _attachmentGUID; }
            set { _attachmentGUID = value; }
        }

        public DateTime StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        public DateTime EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        public string DocTypeGUID
        {
            get{return _docTypeGUID;}
            set{_docTypeGUID = value;}
        }

        public string DocSubtypeGUID
        {
            get{return _docSubtypeGUID;}
            set{_docSubtypeGUID = value;}
        }

        public bool IsTemplate
        {
            get { return _isTemplate; }
            set { _isTemplate = value; }
        }

        public ArrayList VersionList
        {
            get { return _versionList; }
            set { _versionList = value; }
        }

        public string BatesStamp
        {
            get { return _batesStamp; }
            set { _batesStamp = value; }
        }
        public long CheckinTimestamp
        {
            get { return _checkinTimestamp; }
            set { _checkinTimestamp = value;}
        }
        public string CheckinTimestampString
        {
            // The same conversion as LastUpdateTimestampString, applied to the check-in time.
            get { return Utils.GetLocalDateTimeFromMilSeconds(this._checkinTimestamp).ToString(); }
        }

        public string RevisionAttachmentGuid
        {
            get { return _revisionAttachmentGuid; }
            set { _revisionAttachmentGuid = value; }
        }

        public string RevisionAttachemntName
        {
            get { return _revisionAttachemntName; }
            set { _revisionAttachemntName = value; }
        }
        public override string ToString()
        {
            return this.Filename;
        }

        public string VersionDetail
        {
            get { return this._versionDetail; }
        }
		
    }
}
