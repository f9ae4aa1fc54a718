using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.SocialPlatforms;

public class ScoreController : MonoBehaviour {
	
	public struct AllScores
	{
		private int currentScore;
		private int highestScore;
		private bool newHighScored;
	}

	private static int score = 0;
	public Text scoreView;
	public int xxx = 50;

	void Awake() {
	}

	public int ScoreGet(){
		return score;
	}

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (gameObject);

		score = 0;
		scoreView.text = score.ToString ();

		WriteToBinaryFile<int>(Application.persistentDataPath + "/current.bat", score, false);

	}

	// Update is called once per frame
	void Update () {

	}

	public void ScoreUpdate(){
		score = score + 1;
		scoreView.text = score.ToString ();

		WriteToBinaryFile<int>(Application.persistentDataPath + "/current.bat", score, false);

		// Creating the file to Read/Write Highest score
		if (!File.Exists (Application.persistentDataPath + "/highest.bat")) {
			WriteToBinaryFile<int> (Application.persistentDataPath + "/highest.bat", score, false);
		}
		if (score > ReadFromBinaryFile<int>(Application.persistentDataPath + "/highest.bat")) {
			WriteToBinaryFile<int> (Application.persistentDataPath + "/highest.bat", score, false);

			// Google play services
			if (Social.localUser.authenticated) {
				Social.ReportScore (score, GPGSIds.leaderboard_highest_score, success => {
					// Handle success or failure
					if(!success) {
						// This will prompt the user for the account to use.
						Social.localUser.Authenticate((bool successNext) => {
							
						});
					}
				});
			}
		}
	}

	/// <summary>
	/// Write to a binary file.
	/// </summary>
	/// <param name="filePath">File path to write to.</param>
	/// <param name="objectToWrite">Object to write.</param>
	/// <param name="append">If set to <c>true</c> append.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static void WriteToBinaryFile<T>(string filePath, T objectToWrite, bool append = false)
	{
		using (Stream stream = File.Open(filePath, append ? FileMode.Append : FileMode.Create))
		{
			var binaryFormatter = new BinaryFormatter();
			binaryFormatter.Serialize(stream, objectToWrite);
		}
	}

	public static T ReadFromBinaryFile<T>(string filePath)
	{
		using (Stream stream = File.Open(filePath, FileMode.Open))
		{
			var binaryFormatter = new BinaryFormatter();
			binaryFormatter.Binder = new SingleTypeBinder(typeof(T));
			return (T)binaryFormatter.Deserialize(stream);
		}
	}

	public int SavedHighest() {
			return ReadFromBinaryFile<int> (Application.persistentDataPath + "/highest.bat");
	}

	public int SavedCurrent() {
		return ReadFromBinaryFile<int> (Application.persistentDataPath + "/current.bat");
	}

	private sealed class SingleTypeBinder : SerializationBinder
	{
		private readonly System.Type allowedType;

		public SingleTypeBinder(System.Type allowedType)
		{
			this.allowedType = allowedType;
		}

		public override System.Type BindToType(string assemblyName, string typeName)
		{
			if (typeName == allowedType.FullName) {
				return allowedType;
			}
			throw new SerializationException("Unexpected type in save file: " + typeName);
		}
	}
}
