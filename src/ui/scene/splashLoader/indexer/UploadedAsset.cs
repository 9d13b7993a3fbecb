using System;
using System.Collections;
using System.IO;
using system.init;
using UnityEngine;

namespace ui.scene.splashLoader.indexer
{
    /// <summary>
    /// A file of the asset index that has to be downloaded to its local path.
    /// </summary>
    public class UploadedAsset
    {
        private const int Tries = 3;

        private readonly string _localPath;

        public readonly string RemoteUrl;
        public readonly int Size;

        public UploadedAsset(string localPath, string remoteUrl, int size, string hash)
        {
            _localPath = localPath;
            RemoteUrl = remoteUrl;
            Size = size;
        }

        /// <summary>
        /// Downloads the file, trying again when it fails, and adds its slice
        /// of the download progress; onFail runs when every try failed.
        /// </summary>
        public IEnumerator DownloadTry(double progressSlice, Action onFail)
        {
            for (var i = 0; i < Tries; i++)
            {
                var www = new WWW(RemoteUrl);
                yield return www;
                if (www.error != null)
                    continue;

                Directory.CreateDirectory(Path.GetDirectoryName(_localPath));
                File.WriteAllBytes(_localPath, www.bytes);
                Indexer.DownloadCurrent += Size;
                GameInit.Instance.Progress.IncProgress(ProgressPartType.DownloadAssets, progressSlice);
                yield break;
            }
            onFail();
        }
    }
}
