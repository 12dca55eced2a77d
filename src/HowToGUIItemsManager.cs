/*
 * Help pages shown one texture at a time with 1-based miSelectedPage; stepping past either end
 * clamps and returns home. On page 1 a hand hint loops: each hand's exit calls
 * HandAnimCompleteCallback, which spawns another while page 1 is still selected.
 */
using UnityEngine;

public class HowToGUIItemsManager : GUIItemsManager 
{	
	public Texture2D[] _Textures;
	public GUIItemImage _DisplayImage;

    public GameObject _HandPrefab;

    GameObject _genHand;

    public int miSelectedPage = 1;
	void Start () 
    {
		Init();

		// Page 1 maps to texture index 0.
		_DisplayImage.guiTexture.texture = _Textures[miSelectedPage-1];
        GenerateHand();
	}
	
    public override void OnSelectedEvent(GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{			
			if (item.name == "NextButton")
			{
				UpdatePage(1);
			}
			else if (item.name == "PrevButton")
			{
				UpdatePage(-1);
			}
			else if (item.name == "PlayButton")
			{
			}
		}
	}
	
	public override void OnExitAnimationCompleted ()
	{
        // Page 0 stops HandAnimCompleteCallback from spawning a hand after the screen leaves.
        miSelectedPage = 0;
        DestroyHand();
	}

	void UpdatePage(int pValue)
	{
		miSelectedPage += pValue;

        DestroyHand();

        if (miSelectedPage > _Textures.Length)
		{
			// E.g. with 3 textures, Next on page 3 gives 4, which clamps to 3 and loads home.
			miSelectedPage = _Textures.Length;
			_screenManager.LoadScreen("HomeScreen");
		}
		else if (miSelectedPage < 1)
		{
			miSelectedPage = 1;
			_screenManager.LoadScreen("HomeScreen");
		}
        else if(miSelectedPage == 1)
        {
            GenerateHand();
        }
		_DisplayImage.guiTexture.texture = _Textures[miSelectedPage-1];
	}

    void GenerateHand()
    {
        if (_genHand != null)
        {
            DestroyHand();
        }
        _genHand = Instantiate(_HandPrefab) as GameObject;
        _genHand.GetComponent<BBHandGUIItemManager>().Initialize(this);

    }

    void DestroyHand()
    {
        if (_genHand != null)       
            _genHand.GetComponent<BBHandGUIItemManager>().InitiateExitAnimation();
    }

    public void HandAnimCompleteCallback()
    {
        if(miSelectedPage == 1)
            GenerateHand();
    }

}
