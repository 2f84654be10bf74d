/*
 * Holds eight currency counts as unsigned fields loaded from PlayerPrefs. Init stores the manager,
 * writes 10000 under all eight keys and then calls _setAllGoodsData. _setAllGoodsData reads each
 * key back through its private setter. Calling _setAllGoodsData on its own picks up whatever
 * values are currently saved under those keys.
 */
using UnityEngine;

public class Goods : MonoBehaviour {
    /// <summary>
    /// Stored by Init; nothing else in this class reads it.
    /// </summary>
    private GoodsManager _GoodsManager;//우리의 API 총괄 매니저

    /// <summary>
    /// Written only through the private set methods below and read only by the private getters.
    /// </summary>
    private uint uGold;
    private uint uDia;
    private uint uSummonStone;
    private uint uNormalCreate;
    private uint uRareCreate;
    private uint uHeroCreate;
    private uint uLegendCreate;
    private uint uSpecialCreate;

    public void Init(GoodsManager mgr) {
        _GoodsManager = mgr;
        //우리의 API 총괄 매니저에게 따로 받아놓지 않고~ 시스템으로 부터 받아서 사용하는 함수에요!
        PlayerPrefs.SetInt("Gold", 10000);
        PlayerPrefs.SetInt("Dia", 10000);
        PlayerPrefs.SetInt("SummonStone", 10000);
        PlayerPrefs.SetInt("NormalCreate", 10000);
        PlayerPrefs.SetInt("RareCreate", 10000);
        PlayerPrefs.SetInt("HeroCreate", 10000);
        PlayerPrefs.SetInt("LegendCreate", 10000);
        PlayerPrefs.SetInt("SpecialCreate", 10000);
        _setAllGoodsData();
    }

    // Use this for initialization
    void Start() 
    {

    }

    public void _setAllGoodsData() {
        // PlayerPrefs.GetInt returns 0 for a missing key, and the unchecked int-to-uint cast wraps
        // negatives, so -1 becomes 4294967295.
        setGold((uint)PlayerPrefs.GetInt("Gold"));
        setDia((uint)PlayerPrefs.GetInt("Dia"));
        setSummonStone((uint)PlayerPrefs.GetInt("SummonStone"));
        setNormalCreate((uint)PlayerPrefs.GetInt("NormalCreate"));
        setRareCreate((uint)PlayerPrefs.GetInt("RareCreate"));
        setHeroCreate((uint)PlayerPrefs.GetInt("HeroCreate"));
        setLegendCreate((uint)PlayerPrefs.GetInt("LegendCreate"));
        setSpecialCreate((uint)PlayerPrefs.GetInt("SpecialCreate"));
    }

    /// <summary>
    /// Calls each getter and discards the results, so no field or saved value changes.
    /// </summary>
    private void _getAllGoodsData() {
        getGold();
        getDia();
        getSummonStone();
        getNormalCreate();
        getRareCreate();
        getHeroCreate();
        getLegendCreate();
        getSpecialCreate();
    }

    //Set methods
    private void setGold(uint Gold) {
        uGold = Gold;
    }

    private void setDia(uint Dia) {
        uDia = Dia;
    }

    private void setSummonStone(uint SummonStone) {
        uSummonStone = SummonStone;
    }

    private void setNormalCreate(uint NormalCreate) {
        uNormalCreate = NormalCreate;
    }

    private void setRareCreate(uint RareCreate) {
        uRareCreate = RareCreate;
    }

    private void setHeroCreate(uint HeroCreate) {
        uHeroCreate = HeroCreate;
    }

    private void setLegendCreate(uint LegendCreate) {
        uLegendCreate = LegendCreate;
    }

    private void setSpecialCreate(uint SpecialCreate) {
        uSpecialCreate = SpecialCreate;
    }
    //Get methods
    private uint getGold() {
        return uGold;
    }

    private uint getDia() {
        return uDia;
    }

    private uint getSummonStone() {
        return uSummonStone;
    }

    private uint getNormalCreate() {
        return uNormalCreate;
    }

    private uint getRareCreate() {
        return uRareCreate;
    }

    private uint getHeroCreate() {
        return uHeroCreate;
    }

    private uint getLegendCreate() {
        return uLegendCreate;
    }

    private uint getSpecialCreate() {
        return uSpecialCreate;
    }
}
