/*
 * Describes the update-check reply: a status and message pair plus a LatestAppInfo. The URL, note,
 * version and date of the LatestAppInfo each raise a property-change notice when set, so bound
 * views refresh.
 */
using GalaSoft.MvvmLight;
using System;
using System.Text;

namespace UpdateProgram.ToolModel
{
    public class V_JsonInfo
    {
        public string statusCode { get; set; }
        public string msg { get; set; }
        public LatestAppInfo latestAppInfo { get; set; }
    }
    public class LatestAppInfo:GalaSoft.MvvmLight.ObservableObject
    {
        private string url;
        private string note;
        private string version;
        private long date;
        public string Url
        {
            get {
                return url;
            }
            set {
                url = value;
                RaisePropertyChanged(()=>Url);
            }
        }
        public string Note
        {
            get {
                return note;
            }
            set {
                // Encodes the note with the platform default encoding and decodes it back, so
                // characters that encoding cannot represent come back as replacement characters; a
                // null value throws from GetBytes.
                note = Encoding.Default.GetString(Encoding.Default.GetBytes(value));
                RaisePropertyChanged(() => Note);
            }
        }
        public string Version
        {
            get {
                return version;
            }
            set {
                version = value;
                RaisePropertyChanged(() => Version);
            }
        }
        public long Date
        {
            get {
                return date;
            }
            set {
                date = value;
                RaisePropertyChanged(() => Date);
            }
        }
    }
}
