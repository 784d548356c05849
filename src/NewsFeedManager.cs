/*
 * Requests the news feed when enabled and hands a non-empty result to
 * NewsFeedController.Initialize.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalreLia;

public class NewsFeedManager : MonoBehaviour {

	public NewsFeedController m_controller;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnEnable (){
		// Fetches only when no TutorialManager exists or its state equals PVE_ENDS exactly.
		if (SingletonManager<TutorialManager>.Get == null || SingletonManager<TutorialManager>.Get.CurrentState () == TutorialManager.TutorialState.PVE_ENDS) {
			GetNewsFeeds ();
		}
	}

	public void GetNewsFeeds (){
		ZalreLia.PluginsManager.GetNewsFeedList (OnNewsFeedDownload);
	}

	public void ReleaseNewsFeedsImages (){
		ZalreLia.PluginsManager.DestroyNewsFeedListImages ();
	}

	public void OnNewsFeedDownload (List<NewsFeed> a_newsList, bool isNewsFeedAvail){
		// A null or empty list leaves the controller untouched; isNewsFeedAvail is not consulted.
		if (a_newsList != null && a_newsList.Count > 0) {
			m_controller.Initialize (a_newsList);
		}
	}
}
