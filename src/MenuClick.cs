/*
 * Turns a press and release on an unlocked level tile into loading scene 2 for that level. A press
 * raycasts layer 14 and highlights the hit tile; the release restores its material and opens the
 * level only if the pointer moved at most 15 pixels and the ray still hits the same tile. prePos
 * returns to (1000, 1000, 1000) after every release.
 */
using UnityEngine;

public class MenuClick : MonoBehaviour 
{

	//private flag
	private bool isSelect;
	private GameObject menuSelected;
	private Vector3 prePos = new Vector3(1000, 1000, 1000);
	
	
	//menu materials
	public Material MenuHighlightMaterial;
	public Material MenuOriginalMaterial;

	// Use this for initialization
	void Start () 
	{
		isSelect = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{			
			RaycastHit hit;
			Vector3 tempMousePosition = InputController.GetMousePosition();
			
			int menuLayerMask = 1 << 14;
		    Ray ray = Camera.main.ScreenPointToRay(tempMousePosition);
	        if(Physics.Raycast(ray, out hit, 50, menuLayerMask))
		    {
				// Every object on layer 14 must carry a LevelMenuController, or this throws.
				if(!hit.transform.gameObject.GetComponent<LevelMenuController>().isLocked)
				{
					prePos = tempMousePosition;
					isSelect = true;
					menuSelected = hit.transform.gameObject;

					menuSelected.renderer.material = MenuHighlightMaterial;
				}
			}
		}
		if(Input.GetMouseButtonUp(0))
		{
			if(isSelect)
			{
				//restore material
				menuSelected.renderer.material = MenuOriginalMaterial;
				
				RaycastHit hit;
				Vector3 tempMousePosition = InputController.GetMousePosition();
				
				// Press at (100, 200) and release at (110, 212) are about 15.6 px apart, so the
				// release counts as a drag and cancels.
				if((prePos - tempMousePosition).magnitude > 15)
				{
					menuSelected = null;
					isSelect = false;
					prePos = new Vector3(1000, 1000, 1000);
					return;
				}
				
				int menuLayerMask = 1 << 14;
			    Ray ray = Camera.main.ScreenPointToRay(tempMousePosition);
		        if(Physics.Raycast(ray, out hit, 50, menuLayerMask))
			    {
					if(menuSelected == hit.transform.gameObject)
					{	
						isSelect = true;
					
						int tempLevel = hit.transform.gameObject.GetComponent<LevelMenuController>().GetLevel();

						Debug.Log("Open Level " + tempLevel);
						
						GameController.LoadScene(2);
						GameController.GameLevel = tempLevel;
					}
				}
			}
			menuSelected = null;
			isSelect = false;
			prePos = new Vector3(1000, 1000, 1000);
		}
	}
}
