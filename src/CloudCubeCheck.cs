/*
 * Watches a marker cube and, while it is on screen, finds the marker's map record and acts
 * according to the platform. OnBecameVisible sets isvis and restarts the tolerance timer. Update
 * then calls AndroidUpdate, which fires one check event, or IphoneUpdate, which waits until the
 * cube sits inside the central screen area and the camera's x rotation is near 90 degrees. Both
 * find the record through GetVImageInfoByName, keyed on targetName, which must first be set
 * through SetTargetName. On enable, a current map whose default mode is "3" switches the platform
 * to the gyro path.
 */
using UnityEngine;
using System.Collections.Generic;
using TeltaTix;

public class CloudCubeCheck : MonoBehaviour {

	string targetName=string.Empty;
	public GameObject goVuforia;
	public GameObject prefabObject;
	public GameObject vuforiaCamera;
	bool isvis=false;

	/// <summary>
	/// Half-width in degrees of the allowed band around an x rotation of 90; IphoneUpdate widens it
	/// from 2 up to 85 the longer the cube stays visible.
	/// </summary>
	float angleValue=2;
	public GameObject arKitCameraManager;
	float widthMin;
	float widthMax;
	float heightMin;
	float heightMax;
	public Transform tfTargetImage;//2018-3-25新建矫正模型位置使用
	float keepTime=0;

	void Start () 
	{
		goVuforia=TeltaTix.GameEntityCompment.Instances.goVuforiaParent;
		prefabObject=TeltaTix.GameEntityCompment.Instances.tempCubeParent; 
		vuforiaCamera=TeltaTix.GameEntityCompment.Instances.goVuforiaCamera;
		arKitCameraManager=TeltaTix.GameEntityCompment.Instances.aRCameraManager;
		tfTargetImage=transform.parent;
		// Leaves a 10% margin on each side; on a 1080-pixel-wide screen, x must lie strictly
		// between 108 and 972.
		widthMin=Screen.width*0.1f;
		widthMax=Screen.width*0.9f;
		heightMin=Screen.height*0.1f;
		heightMax=Screen.height*0.9f;
		
	}


	Vector2 vc2sc;
	void Update () 
	{
		if(isvis)
		{
			if(GameConfig.plantform==PlantForm.android)  
			{
				AndroidUpdate();
			}
			else
			{
				IphoneUpdate();
			}	
		}
	}
	public void AndroidUpdate()
	{
		// Clears the flag before the lookup, so the event fires at most once per visibility, and
		// not at all if no record matches.
		isvis=false;
		VuforiaImageInfoList vList= GetVImageInfoByName();

		if(vList==null)return;

		// posZ goes into the vector's y and posY into its z.
		TeltaTix.GameEntry.Event.Fire(AndroidImageCheckEventArgs.EventId,new AndroidImageCheckEventArgs(vList.name,vList.landMarkId,vList.areaMarking,new Vector3(int.Parse(vList.posX),int.Parse(vList.posZ),int.Parse(vList.posY))));

	}
	public void IphoneUpdate()
	{
		vc2sc=vuforiaCamera.GetComponent<Camera>().WorldToScreenPoint(transform.position);
		vc2sc=vuforiaCamera.GetComponent<Camera>().WorldToScreenPoint(transform.position);

		if(vc2sc.x>widthMin&&vc2sc.x<widthMax&&vc2sc.y>heightMin&&vc2sc.y<heightMax)
		{
			if(vuforiaCamera.transform.rotation.eulerAngles.x>90-angleValue&&vuforiaCamera.transform.rotation.eulerAngles.x<90+angleValue)
			{
				VuforiaImageInfoList vList= GetVImageInfoByName();
				if(vList==null)return;
				goVuforia.SetActive(false);
				float angle=0;
				// Signed angle from world x to the camera's right vector, using only its x and y;
				// a right vector of (0,1) gives -90.
				angle = VectorAngle(new Vector2(1,0), new Vector2(vuforiaCamera.transform.right.x,vuforiaCamera.transform.right.y));
				prefabObject.transform.localPosition=transform.localPosition;
				GameEntry.GameData.roadAreaMaps=null;
				// currangle already holds the marker angle plus the map angle, set by
				// GetVImageInfoByName.
				angle+=vList.currangle;

				TeltaTix.GameEntry.Event.Fire(VuforiaImageChangeEventArgs.EventId,new VuforiaImageChangeEventArgs(new Vector3(int.Parse(vList.posX),int.Parse(vList.posZ),int.Parse(vList.posY)),
				                                                                       int.Parse(vList.landMarkId)));
				prefabObject.transform.localRotation=Quaternion.Euler(0.0f,angle,0.0f);

				// The map cube gets the same yaw, so both models turn together.
				TeltaTix.GameEntityCompment.Instances.goMapCube.transform.localRotation
					=prefabObject.transform.localRotation;

				prefabObject.SetActive(true);
				TeltaTix.GameEntry.Event.Fire(MissionOriginEventArgs.EventId,new MissionOriginEventArgs(1,vList.name));
				TeltaTix.GameEntry.Event.Fire(GuideNewImageEventArgs.EventId,new GuideNewImageEventArgs());
				Debug.Log("出现");

				// While the cube is a child of the camera it moves with the camera's reset to the
				// origin, keeping its pose relative to the camera. It then returns to the image
				// target at that new world pose.
				transform.SetParent(vuforiaCamera.transform);
				vuforiaCamera.transform.position=Vector3.zero;
				vuforiaCamera.transform.rotation=Quaternion.identity;
				transform.SetParent(tfTargetImage);
				Debug.Log("position:"+transform.position+" rotate:"+transform.localRotation);
				Debug.Log("position:"+transform.localPosition+" rotate:"+transform.rotation);
				arKitCameraManager.SetActive(true);
			}
		}
		// keepTime keeps growing on every IphoneUpdate call while visible, and its whole seconds
		// pick the band. Below 1 s the band is 2, at 1 s it is 10, at 2 s it is 70, and from 3 s
		// on it is 85. For example, 1.4 s truncates to 1, so the x rotation must lie between 80
		// and 100.
		keepTime+=Time.deltaTime;
		switch((int)keepTime)
		{
			case 0:
				angleValue=2;
				break;
			case 1:
				angleValue=10;
				break;
			case 2:
				angleValue=70;
			break;
			default:
			angleValue=85;
				break;
		}
	}
	/// <summary>
	/// 进入扫描时若当前地图默认模式为3则切换为陀螺仪定位
	/// </summary>
	void DoEnterVuforiaScane()
	{
		if(TeltaTix.GameEntry.GameData.currentMarketMapInfo==null)return;

		if(TeltaTix.GameEntry.GameData.currentMarketMapInfo.defaultMode=="3")
		{
			mapInfoData markData=null;
			string[] ids= targetName.Split('_');
			string tempStr=ids[0];
			VuforiaImageInfoList tempVList=null;
			foreach(KeyValuePair<string,mapInfoData> kv in TeltaTix.GameEntry.GameData.marketMapInfos)
			{
				markData=kv.Value;
				for(int i=0;i<kv.Value.vuforiaImageInfoList.Count;i++)
				{
					if(kv.Value.vuforiaImageInfoList[i].name==tempStr)
					{
						tempVList=kv.Value.vuforiaImageInfoList[i];
						break;
					}
				}
				if(tempVList!=null)break;
			}

			// markData holds the last map visited, so the switch happens whenever marketMapInfos
			// has any entry; tempVList is not tested.
			if(markData!=null)
			{
				GameConfig.plantform=PlantForm.android;
				CameraControllerByGyro.Instances.InitSelf();
			}		
		}

	}

	
	public VuforiaImageInfoList GetVImageInfoByName()
	{
		List<VuforiaImageInfoList> dataList=null;

		VuforiaImageInfoList tempVList=null;
		mapInfoData markData=null;
		string[] ids= targetName.Split('_');
		string fileName=string.Empty;
		if(TeltaTix.GameEntry.GameData.currentMarketMapInfo==null)return null;
		dataList=TeltaTix.GameEntry.GameData.currentMarketMapInfo.vuforiaImageInfoList;
		markData=TeltaTix.GameEntry.GameData.currentMarketMapInfo;
		// Only the text before the first underscore is matched, so "A12_3" is searched as "A12".
		fileName=ids[0];
		for(int i=0;i<dataList.Count;i++)
		{
			if(dataList[i].name==fileName)
			{
				tempVList=dataList[i];
				break;
			}
		}
		// The current map is searched first, then every map in marketMapInfos. markData follows
		// the map being scanned, so mapAngle comes from the map that holds the match.
		if(tempVList==null)
		{
			foreach(KeyValuePair<string,mapInfoData> kv in TeltaTix.GameEntry.GameData.marketMapInfos)
			{
				markData=kv.Value;
				dataList=kv.Value.vuforiaImageInfoList;
				for(int i=0;i<dataList.Count;i++)
				{
					if(dataList[i].name==fileName)
					{
						tempVList=dataList[i];
						break;
					}
				}
				if(tempVList!=null)break;
			}
		}

		// currangle is written onto the record itself on each lookup; an angle of 30 with a
		// mapAngle of 15 gives 45.
		if(tempVList!=null)
			tempVList.currangle=int.Parse(tempVList.angle)+int.Parse(markData.mapAngle);


		return tempVList;
	}


	void OnDisable () {
	
	}
	public void SetTargetName(string name)
	{
		targetName=name;
	}
	/// <summary>
	/// Vector2.Angle gives 0 to 180. The result is negated when the cross product's z is positive,
	/// that is, when to lies counterclockwise of from.
	/// </summary>
	float VectorAngle(Vector2 from, Vector2 to)
	{
		float angle;
		Vector3 cross = Vector3.Cross(from, to);
		angle = Vector2.Angle(from, to);
		return cross.z > 0 ? -angle : angle;
	}

	void OnEnable()
	{
		DoEnterVuforiaScane();
	}

	void OnBecameVisible()
	{
		Debug.Log("cube:"+targetName);
	
		isvis=true;
		// This 10 lasts only until the first IphoneUpdate, where keepTime below 1 sets the band to
		// 2.
		angleValue=10;
		keepTime=0;
	}

	void OnBecameInvisible()
	{
		Debug.Log("消失");
		isvis=false;
	}


}
