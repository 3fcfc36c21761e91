// Replacement for the dreamlo leaderboard client. The leaderboard service is a server that can't be
// had here, so its part is a small local store: a file, one "name score" a line, that keeps each
// name's best score. Names travel with '+' for spaces, and the list comes a frame after it is asked.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class dreamloLeaderBoard : MonoBehaviour {
	/// <summary>The service's store; the scene sets where it is.</summary>
	public string store_path;
	static dreamloLeaderBoard scene_board;
	List<Score> high_to_low;
	bool asked;

	public struct Score {
		public string playerName;
		public int score;
	}

	void Awake(){
		scene_board=this;
	}

	public static dreamloLeaderBoard GetSceneDreamloLeaderboard(){
		return scene_board;
	}

	public void AddScore(string playerName,int totalScore){
		Dictionary<string,int> best=stored();
		string name=playerName.Replace(" ","+");
		if(!best.ContainsKey(name) || best[name]<totalScore){
			best[name]=totalScore;
		}
		File.WriteAllLines(store_path,best.Select(p=>p.Key+" "+p.Value));
		asked=true;
	}

	public void LoadScores(){
		asked=true;
	}

	/// <summary>Null until the list has come, then the scores high to low.</summary>
	public List<Score> ToListHighToLow(){
		return high_to_low;
	}

	void Update(){
		if(asked){
			asked=false;
			high_to_low=stored().OrderByDescending(p=>p.Value).Select(p=>new Score{playerName=p.Key,score=p.Value}).ToList();
		}
	}

	Dictionary<string,int> stored(){
		var best=new Dictionary<string,int>();
		if(File.Exists(store_path)){
			foreach(string line in File.ReadAllLines(store_path)){
				int cut=line.LastIndexOf(' ');
				best[line.Substring(0,cut)]=int.Parse(line.Substring(cut+1));
			}
		}
		return best;
	}
}
