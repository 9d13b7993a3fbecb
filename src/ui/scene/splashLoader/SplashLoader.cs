/*
 * Brings local assets up to date and then builds the game library. ProcessIndexer asks R.Indexer
 * for the index and asset URLs, downloads the asset index JSON when needed, compares the MD5 of
 * each listed file on disk with the index, and downloads the changed files in parallel. It then
 * stores the index URL, builds GameState from lib.json, sets the language and loads the packs.
 * Stage changes go to GameInit.Progress, and failures raise GameInit errors, with CheckHalt called
 * after each network step. A "disable_indexer" file in persistent data turns off asset updates.
 */
using system;
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using api;
using library.item;
using ui.assets;
using utils;
using utils.SimpleJSON;
using utils.lang;
using system.init;
using system.storage;
using system.localization;
using Wrapper = utils.lang.Wrapper<string>;
using Indexer = ui.scene.splashLoader.Indexer;


namespace ui.scene.splashLoader
{
	public static class Indexer
	{
		public static int DownloadCurrent = 0;
		/// <summary>
		/// Set to the summed "size" of every file listed in the index, in bytes; GameScene shows it
		/// in megabytes.
		/// </summary>
		public static int DownloadTotal = 0;
		
		public static bool HasErrors;
		
		static readonly string _indexUrl;
		static readonly string _assetsRelativeUrl;

		/// <summary>
		/// Results come back through Wrapper objects because an iterator method cannot take ref or
		/// out parameters.
		/// </summary>
		static IEnumerator GetIndexer(Wrapper indexerUrl, Wrapper relativeUrl)
		{
			bool done = false;
			
			// Both callbacks set done, so the wait ends even on failure; a failure raises a network
			// error, which the check after the wait halts on.
			R.Indexer(response => {
				indexerUrl.Value = response.IndexerUrl;
				relativeUrl.Value = response.RelativeUrl;
				done = true;
			}, err => {
				Debug.LogError("GetIndexerFail");
				GameInit.Instance.Error(GameInit.ErrorStateType.Network);
				done = true;
			});
			yield return new WaitUntil(() => done);
		}
		
		static bool _needDownloadIndexer = true;
		static bool _needUpdateAssets = true;
		
		public static IEnumerator ProcessIndexer(string[] packs, CoroutineHelper helper)
		{
			Wrapper actualIndexerUrl = new Wrapper();
			Wrapper assetsRelativeUrl = new Wrapper();
			
			var gameInit = GameInit.Instance;
			L.InitLocal();

			gameInit.Progress.StageChangeTo(ProgressPartType.GetIndexer, ProgressPartType.Null,true);
			
			// Grab indexer info
			yield return GetIndexer(actualIndexerUrl, assetsRelativeUrl);
			
			// Check interruption
			gameInit.CheckHalt();
			
			Debug.Log("Got indexer " + actualIndexerUrl.Value);
			
			var currentJsonUrl = LocalStorage.RemoteIndexUrl;
			var localJsonPath = Application.persistentDataPath + "/asset.index.json";
			// The index is fetched when the stored URL differs from the one just received, or when
			// no local copy exists.
			var needDownloadIndexer = currentJsonUrl != actualIndexerUrl.Value || !System.IO.File.Exists(localJsonPath);
			
			var noUpdateFile = Application.persistentDataPath + "/disable_indexer";
			var needUpdateAssets = !System.IO.File.Exists(noUpdateFile);
			
			// With "disable_indexer" present and a local index, nothing is downloaded at all; if
			// the index is missing, the index is still fetched, but needUpdateAssets stays false,
			// so no asset files are queued.
			if (System.IO.File.Exists(noUpdateFile) && System.IO.File.Exists(localJsonPath))
			{
				needDownloadIndexer = false;
			}
			
			// Download release indexer
			gameInit.Progress.StageChangeTo(ProgressPartType.DownloadIndexer, ProgressPartType.GetIndexer, true);
			
			if (needDownloadIndexer)
			{
				yield return DownloadIndexer(actualIndexerUrl.Value, localJsonPath);
			}
			else
			{
				// Skipping the download moves the total progress past the DownloadIndexer stage.
				gameInit.Progress.MoveTotalProgress(ProgressPartType.DownloadIndexer, ProgressPartType.DownloadAssets);
			}
			
			// Check interruption
			gameInit.CheckHalt();
			
			// Read indexer
			JSONNode indexer;
			// ReadAllText is inside the try, so a missing index file is handled like bad JSON: a
			// SomethingWentWrong error is raised and the coroutine ends.
			try
			{
				indexer = JSON.Parse(System.IO.File.ReadAllText(localJsonPath));
			}
			catch(Exception)
			{
				Debug.LogError("ParseJsonFail");
				gameInit.Error(GameInit.ErrorStateType.SomethingWentWrong);
				yield break;
			}

			var relativePath = Application.persistentDataPath + "/assets/";

			List<indexer.UploadedAsset> toDownload = new List<indexer.UploadedAsset>();
			int fullSize = 0;
			int downloadedSize = 0;
			int requiredFullSize = 0;
			
			foreach (JSONNode f in indexer["files"].AsArray)
			{
				var localPath = relativePath + f["name"].Value;
				
				// Names that resolve outside the assets folder, such as "../x", stop the whole
				// process on the first one found.
				if (!IsInsideFolder(localPath, relativePath))
				{
					Debug.LogError("IndexerFileNameFail: " + f["name"].Value);
					gameInit.Error(GameInit.ErrorStateType.SomethingWentWrong);
					yield break;
				}
				
				// A file that is missing on disk needs an update; an existing one needs it only
				// when its MD5 differs from the index "hash".
				var needUpdate = true;
				if (System.IO.File.Exists(localPath))
				{
					var hashIndex = f["hash"].Value;
					var hashDisk = IndexerUtils.CalculateMd5(localPath);
					needUpdate = hashIndex != hashDisk;
				}
				
				// requiredFullSize counts every listed file, while fullSize below counts only the
				// queued ones.
				requiredFullSize += f["size"].AsInt;
				
				if (!needUpdateAssets)
				{
					needUpdate = false;
				}
				
				if (!needUpdate)
				{
					continue;
				}
				
				
				var remoteUrl = assetsRelativeUrl.Value + "/" + (string)f["remoteRelativePath"];
				toDownload.Add(new indexer.UploadedAsset(localPath, remoteUrl, f["size"].AsInt, f["hash"].Value));
				fullSize += f["size"].AsInt;
			}

			DownloadTotal = requiredFullSize;

			int progress = 1 - fullSize / requiredFullSize;
			if (progress > 0)
			{
				gameInit.Progress.MoveProgress(ProgressPartType.DownloadAssets, ProgressPartType.LoadAssets, progress);
			}
			
			gameInit.Progress.StageChangeTo(ProgressPartType.DownloadAssets, ProgressPartType.DownloadIndexer, true);

			// Each file gets progress share size / fullSize; for example, files of 300 and 100
			// bytes get 0.75 and 0.25.
			if (toDownload.Count > 0)
			{
				// Download updated files
				yield return helper.Parallel(toDownload.Select(a => DownloadFile(a, (double) a.Size / fullSize)).ToArray());
			}
			
			// Check interruption
			gameInit.CheckHalt();
			
			// Stored only after the downloads, so a run that stops earlier keeps the old URL and
			// fetches the index again next time.
			LocalStorage.RemoteIndexUrl = actualIndexerUrl.Value;
			
			gameInit.Progress.StageChangeTo(ProgressPartType.InitLib, ProgressPartType.DownloadAssets, false);
			yield return InitLib();
			
			// Set Language
			gameInit.Progress.StageChangeTo(ProgressPartType.SetLanguage, ProgressPartType.InitLib, true);
			L.SetLanguage();
			
			gameInit.Progress.StageChangeTo(ProgressPartType.LoadAssets, ProgressPartType.SetLanguage, true);
			yield return AssetManager.Load(packs, helper);
			gameInit.Progress.CompleteStage(ProgressPartType.LoadAssets);
			
			// Done!
			Debug.Log("Indexer done");
		}
		
		/// <summary>
		/// GetFullPath resolves ".." segments in both paths; the trailing separator stops
		/// "/data/assets2/x" from matching the base "/data/assets". The comparison is ordinal, so
		/// case matters.
		/// </summary>
		private static bool IsInsideFolder(string path, string baseFolder)
		{
			var fullBase = System.IO.Path.GetFullPath(baseFolder);
			var separator = System.IO.Path.DirectorySeparatorChar.ToString();
			if (!fullBase.EndsWith(separator, StringComparison.Ordinal))
			{
				fullBase += separator;
			}
			var fullPath = System.IO.Path.GetFullPath(path);
			return fullPath.StartsWith(fullBase, StringComparison.Ordinal);
		}
		
		/// <summary>
		/// A failed download logs its URL and raises a Network error; the progress share is passed
		/// to DownloadTry.
		/// </summary>
		static IEnumerator DownloadFile(indexer.UploadedAsset file, double progressSlice)
		{
			yield return file.DownloadTry(progressSlice, () => {
                Debug.LogError("DownloadFile: " + file.RemoteUrl);
				GameInit.Instance.Error(GameInit.ErrorStateType.Network);
			});
		}
		
		/// <summary>
		/// On success the body is written to localPath as UTF-8 text. On error the local file is
		/// left unchanged and a Network error is raised; ProcessIndexer calls CheckHalt right
		/// after.
		/// </summary>
		static IEnumerator DownloadIndexer(string url, string localPath)
		{
			Debug.Log("Start download indexer  at " + Time.realtimeSinceStartup);
			
			WWW www = new WWW(url);
			
			yield return www;
			
			if (www.error == null)
			{
				System.IO.File.WriteAllText(localPath, System.Text.Encoding.UTF8.GetString(www.bytes));
				www.Dispose();
				yield break;
			}
			else
			{
				Debug.Log(www.error);
				GameInit.Instance.Error(GameInit.ErrorStateType.Network);
				www.Dispose();
			}
			
			Debug.Log("End download indexer  at " + Time.realtimeSinceStartup);
			yield return null;
		}
		
		/// <summary>
		/// Parsing lib.json and GameState.InitFromLib run inside the try; any exception there is
		/// logged with its stack trace and raises SomethingWentWrong.
		/// </summary>
		static IEnumerator InitLib()
		{
			string libJsonData = System.IO.File.ReadAllText(Application.persistentDataPath + "/assets/lib/lib.json");

			try
			{
				var config = new library.root.LibRoot(JSON.Parse(libJsonData));
				state.GameState.InitFromLib(config);
			}
			catch(Exception e)
			{
				Debug.LogWarning("Lib Update error: " + e.Message + "\n" + e.StackTrace);
				GameInit.Instance.Error(GameInit.ErrorStateType.SomethingWentWrong);
			}

			yield return null;
		}
		
		
		static IEnumerator CatchableIEnumerator()
		{
			yield return null;
		}
	}
}


namespace ui.scene.splashLoader.indexer.indexEvent
{
	public class IndexEvent
	{
		public IndexEvent()
		{
		}
	}

	/// <summary>
	/// ProgressEvent derives from IndexEvent, and neither holds any data.
	/// </summary>
	public class ProgressEvent : IndexEvent
	{
		public ProgressEvent()
		{
		}
	}
}
