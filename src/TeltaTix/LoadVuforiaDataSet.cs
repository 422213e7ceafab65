/*
 * Loads a Vuforia image dataset from the app's persistent storage and activates it on the
 * ObjectTracker. If the tracker is not yet available, LoadDataSetByName schedules five retries.
 * Update then calls it again every 1.2 seconds with an empty name, which reuses the path built on
 * the first call.
 */
using UnityEngine;
using Vuforia;

namespace TeltaTix
{
public class LoadVuforiaDataSet : MonoBehaviour {


	string dataSetPath=string.Empty;
	string loadDataSetPath=string.Empty;

	bool mLoaded;
	DataSet mDataset;
	int loadTimes;
	float currentWaitTime=0;
	void Update()
	{
		WaitAddLoadDataset();
	}
	void WaitAddLoadDataset()
	{
		if(loadTimes>0)
		{
			// Five retries 1.2 s apart give the tracker about six seconds to appear.
			currentWaitTime+=Time.deltaTime;
			if(currentWaitTime>1.2f)
			{
				loadTimes--;
				currentWaitTime=0;
				LoadDataSetByName(string.Empty);
			}
		}
	}
	void DemoAction()
	{
		string path=Application.persistentDataPath+"/Vuforia/IndoorNavigation180130.xml";
		ObjectTracker tracker= TrackerManager.Instance.GetTracker<ObjectTracker>();

		if (mDataset == null)
		{
			mDataset = tracker.CreateDataSet();
			
		}
		if (mDataset.Load(path, VuforiaUnity.StorageType.STORAGE_ABSOLUTE))
		{
			mLoaded = true;
			tracker.Stop();			
			tracker.ActivateDataSet(mDataset);
			tracker.Start();
		}
		else
		{
			Debug.LogError("Failed to load dataset!");
		}
	}

	//公共主方法	
	public void LoadDataSetByName(string dataName)
	{
		if(dataSetPath==string.Empty)
			dataSetPath=Application.persistentDataPath+"/Vuforia/";		 
		// With an empty name, loadDataSetPath keeps the value from the previous call.
		if(dataName!=string.Empty)
			loadDataSetPath=dataSetPath+dataName+".xml";
		ObjectTracker tracker= TrackerManager.Instance.GetTracker<ObjectTracker>();
		if(tracker == null)
		{
			loadTimes = 5;
			return;
		}
		// Destroys all existing datasets before loading, so only the new set ends up active.
		tracker.DestroyAllDataSets(true);
		mDataset = null;

		if (mDataset == null)
		{
			mDataset = tracker.CreateDataSet();
			
		}

		 // The first child of goVuforiaParent stays hidden unless the load succeeds; on success
		 // its Camera is enabled and the child is shown.
		 GameEntityCompment.Instances.goVuforiaParent.transform.GetChild(0).gameObject.SetActive(false);
		if (mDataset.Load(loadDataSetPath, VuforiaUnity.StorageType.STORAGE_ABSOLUTE))
		{
			mLoaded = true;
			tracker.Stop();			
			tracker.ActivateDataSet(mDataset);
			tracker.Start();

			Debug.Log("Success to load dataset!");
			// Cancels any pending retries.
			loadTimes = 0;
			GameEntityCompment.Instances.goVuforiaParent.transform.GetChild(0).GetComponent<Camera>().enabled = true;
			 GameEntityCompment.Instances.goVuforiaParent.transform.GetChild(0).gameObject.SetActive(true);
			 
		}
		else
		{
			Debug.LogError("Failed to load dataset!");
		}
	}
}
}
