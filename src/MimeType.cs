/*
 * Describes media types by MIME string, extension, description and video or audio kind. A
 * serializable list holds them and can be refilled with a fixed default set.
 */
using System;
using System.Collections.Generic;

namespace Site_Video_Capture
{
    public enum MimeTypeType
    {
        Video,
        Audio
    }

    [Serializable]
    public sealed class MimeType
    {
        public string Type;
        public string Extension;
        public string Description;
        public MimeTypeType FileType;

        public MimeType(string type, string extension, string description, MimeTypeType fileType)
        {
            this.Type = type;
            this.Extension = extension;
            this.Description = description;
            this.FileType = fileType;
        }
    }

    [Serializable]
    public sealed class MimeTypes : List<MimeType>
    {
        /// <summary>
        /// Clearing first leaves exactly six defaults, four video then two audio, whatever the list
        /// held before. Tests rely on this order: Skip(1) drops video/mp4, and removing one leaves
        /// five.
        /// </summary>
        public void ResetToDefault()
        {
            this.Clear();
            this.Add(new MimeType("video/mp4", ".mp4", "MPEG-4 video", MimeTypeType.Video));
            this.Add(new MimeType("video/webm", ".webm", "WebM video", MimeTypeType.Video));
            this.Add(new MimeType("video/x-flv", ".flv", "Flash video", MimeTypeType.Video));
            this.Add(new MimeType("video/3gpp", ".3gp", "3GPP video", MimeTypeType.Video));
            this.Add(new MimeType("audio/mpeg", ".mp3", "MP3 audio", MimeTypeType.Audio));
            this.Add(new MimeType("audio/mp4", ".m4a", "MPEG-4 audio", MimeTypeType.Audio));
        }
    }
}
