using UnityEngine;

public class GoodsManager : MonoBehaviour {
    [HideInInspector]
    public Goods _Goods;// 시스템으로 부터 각 재화 수치를 받아서 설정해 놓습니다.
    public static GoodsManager Instance;//싱글톤: 자주쓰는 API는 메모리에올려니에요~

    void Awake() {
        Instance = this;//싱글톤: 자주쓰는 API는 메모리에올려니에요~
        // Goods is a MonoBehaviour built with new here, so it is not attached to any GameObject.
        _Goods = new Goods();//일명초기화! Goods.cs에서 정해놓은 정보를 받아오려면!~ 저장공간을 만들어야해요!
    }

    public void Init()
    {
        _Goods.Init(this);
    }

    // Use this for initialization
    void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    //Refresh new data from PlayerPrefs
    private void setAllGoodsData() {//이함수는 씬마다 변화된 재화정보를 셋업하는 함수에요!
        // Rereads every currency from PlayerPrefs without resetting it, unlike Init.
        _Goods._setAllGoodsData();
    }
}
