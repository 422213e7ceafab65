/*
 * Runs the same marker flow as the cloud variant, but takes the marker's identity from the name of
 * its parent object instead of a stored target name. Update acts only while the cube is visible,
 * its parent's name contains "locimage" and its MeshRenderer is enabled, and both checks are
 * repeated every frame. GetVImageInfoByName splits the parent name: the first part, minus its
 * first eight characters, is the image name, and an optional second part chooses the map.
 * IphoneUpdate applies the screen-area and x-rotation test, turns both map models and resets the
 * camera. AndroidUpdate fires one check event per visibility.
 */
using UnityEngine;
using System.Collections.Generic;
using TeltaTix;

public class CubeCheck : MonoBehaviour {

	string targetName=string.Empty;
	public GameObject goVuforia;
	public GameObject prefabObject;
	public GameObject vuforiaCamera;
	public GameObject arKitCamera;
	public GameObject arKitCameraManager;
	bool isvis=false;
	public int distanceFromCamera =1;
	float angleValue=2;
	float widthMin;
	float widthMax;
	float heightMin;
	float heightMax;
	public Transform tfTargetImage;//2018-3-25新建矫正模型位置使用
	float keepTime=0;
	void Start () 
	{
		// Leaves a 10% margin on each side of the screen for the visibility test in IphoneUpdate.
		widthMin=Screen.width*0.1f;
		widthMax=Screen.width*0.9f;
		heightMin=Screen.height*0.1f;
		heightMax=Screen.height*0.9f;
		goVuforia=TeltaTix.GameEntityCompment.Instances.goVuforiaParent;
		prefabObject=TeltaTix.GameEntityCompment.Instances.tempCubeParent; 
		vuforiaCamera=TeltaTix.GameEntityCompment.Instances.goVuforiaCamera;
		arKitCameraManager=TeltaTix.GameEntityCompment.Instances.aRCameraManager;
		tfTargetImage=transform.parent;
	}

	/// <summary>
	/// Clones obj under this cube at its local origin, scaled by 10 and turned -90 about x and 180
	/// about y, adds VuforiaJinDuTiao and leaves the copy inactive.
	/// </summary>
	void loadItem(GameObject obj)
	{
		GameObject go= GameObject.Instantiate(obj);
		go.transform.SetParent(transform);
		go.transform.localScale=new Vector3(10,10,10);
		go.transform.localEulerAngles=new Vector3(-90,180,0);
		go.transform.localPosition=Vector3.zero;
		go.AddComponent<VuforiaJinDuTiao>();
		go.SetActive(false);
	}


	Vector2 vc2sc;
	void Update () 
	{
		if(isvis)
		{

			if(transform.parent.name.Contains("locimage"))
			{
				if(GetComponent<MeshRenderer>().enabled)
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
		}
	}
	public void IphoneUpdate()
	{
		vc2sc=vuforiaCamera.GetComponent<Camera>().WorldToScreenPoint(transform.position);
		vc2sc=vuforiaCamera.GetComponent<Camera>().WorldToScreenPoint(transform.position);

		if(vc2sc.x>widthMin&&vc2sc.x<widthMax&&vc2sc.y>heightMin&&vc2sc.y<heightMax)
		{
			if(vuforiaCamera.transform.rotation.eulerAngles.x>90-angleValue&&vuforiaCamera.transform.rotation.eulerAngles.x<90+angleValue)
			{
				// Cleared before the lookup, so it is reset even when no record matches and the
				// method returns early.
				TeltaTix.GameEntry.GameData.roadAreaMaps=null;
				VuforiaImageInfoList vList= GetVImageInfoByName();
				if(vList==null)return;
				goVuforia.SetActive(false);
				float angle=0;
				// Signed yaw of the camera's right vector against world x; a counterclockwise turn
				// gives a negative value, so (0,1) gives -90.
				angle = VectorAngle(new Vector2(1,0), new Vector2(vuforiaCamera.transform.right.x,vuforiaCamera.transform.right.y));
				prefabObject.transform.localPosition=transform.localPosition;
				angle+=vList.currangle;

				// The event carries posX, posZ and posY in that order, plus landMarkId as an int.
				TeltaTix.GameEntry.Event.Fire(VuforiaImageChangeEventArgs.EventId,new VuforiaImageChangeEventArgs(new Vector3(int.Parse(vList.posX),int.Parse(vList.posZ),int.Parse(vList.posY)),int.Parse(vList.landMarkId)));
					prefabObject.transform.localRotation=Quaternion.Euler(0.0f,angle,0.0f);

				TeltaTix.GameEntityCompment.Instances.goMapCube.transform.localRotation
					=prefabObject.transform.localRotation;
				
				prefabObject.SetActive(true);
				TeltaTix.GameEntry.Event.Fire(MissionOriginEventArgs.EventId,new MissionOriginEventArgs(1,vList.name));
				TeltaTix.GameEntry.Event.Fire(GuideNewImageEventArgs.EventId,new GuideNewImageEventArgs());
				Debug.Log("出现");

				// Parenting to the camera first makes the cube follow the camera's reset to the
				// origin; it then returns to the image target at its new world pose.
				transform.SetParent(vuforiaCamera.transform);
				vuforiaCamera.transform.position=Vector3.zero;
				vuforiaCamera.transform.rotation=Quaternion.identity;
				transform.SetParent(tfTargetImage);
				Debug.Log("position:"+transform.position+" rotate:"+transform.localRotation);
				Debug.Log("position:"+transform.localPosition+" rotate:"+transform.rotation);
				arKitCameraManager.SetActive(true);
			}
		}
		// Whole seconds of visible time set the band: 2, then 10, then 70, then 85 from 3 s on; at
		// 2.5 s the x rotation may be anywhere from 20 to 160.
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

	public void AndroidUpdate()
	{
		// Clearing the flag means a new OnBecameVisible is needed before another event can fire.
		isvis=false;
		VuforiaImageInfoList vList= GetVImageInfoByName();

		if(vList==null)return;

		TeltaTix.GameEntry.Event.Fire(AndroidImageCheckEventArgs.EventId,new AndroidImageCheckEventArgs(vList.name,vList.landMarkId,vList.areaMarking,new Vector3(int.Parse(vList.posX),int.Parse(vList.posZ),int.Parse(vList.posY))));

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
		// An example parent name "abcdefghA7_m2" trims and splits into {"abcdefghA7","m2"}.
		string[] ids=transform.parent.name.Trim().Split('_');
		string fileName=string.Empty;
		if(ids.Length==1)//如果只有一张图片时则只取第一个索引ID都为零的地方
		{
			dataList=TeltaTix.GameEntry.GameData.currentMarketMapInfo.vuforiaImageInfoList;
			markData=TeltaTix.GameEntry.GameData.currentMarketMapInfo;
		}else{//大于1时则都位于第二个
			dataList=TeltaTix.GameEntry.GameData.currentMarketMapInfo.vuforiaImageInfoList;
			markData=TeltaTix.GameEntry.GameData.currentMarketMapInfo;

			// If the second part is not a key of marketMapInfos, the search stays in the current
			// map.
			if(TeltaTix.GameEntry.GameData.marketMapInfos.ContainsKey(ids[1]))
			{
				dataList=TeltaTix.GameEntry.GameData.marketMapInfos[ids[1]].vuforiaImageInfoList;
				markData=TeltaTix.GameEntry.GameData.marketMapInfos[ids[1]];
			}
		}

		// Drops the first eight characters; in the example above, fileName becomes "A7".
		fileName=ids[0].Substring(8);
		for(int i=0;i<dataList.Count;i++)
		{
				if(dataList[i].name==fileName)
				{
					tempVList=dataList[i];
					break;
				}
		}

		// currangle holds the record's angle plus the chosen map's mapAngle; an angle of 90 with a
		// mapAngle of -30 gives 60.
		if(tempVList!=null)
			tempVList.currangle=int.Parse(tempVList.angle)+int.Parse(markData.mapAngle);
		return tempVList;
	}


	void OnDisable () {
	
	}
	/// <summary>
	/// Returns the unsigned angle between the vectors, negated when to lies counterclockwise of
	/// from.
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
		isvis=true;
		// Starts the tolerance ramp at its narrowest band of 2 degrees.
		angleValue=2;
		keepTime=0;
	}

	void OnBecameInvisible()
	{
		Debug.Log("消失");
		isvis=false;
	}


}
