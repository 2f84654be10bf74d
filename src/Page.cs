/*
 * Base for UI pages that cache the game's shared services and show or hide their own GameObject.
 */
using UnityEngine;

public class Page : MonoBehaviour
{
    protected GameObject G;

    protected GameManager gameManager;
    protected User user;
    protected SMS sms;
    protected HttpRequest httpRequest;

    /// <summary>
    /// Has to run before View or Close, since G is assigned only here; overrides need to call
    /// base.Init.
    /// </summary>
    public virtual void Init()
    {
        G = gameObject;
        gameManager = Singleton<GameManager>.Instance;
        user = Singleton<GameManager>.Instance.bdFramework.user;
        sms = Singleton<GameManager>.Instance.bdFramework.sms;
        httpRequest = Singleton<GameManager>.Instance.bdFramework.httpRequest;
    }
    public virtual void View()
    {
        G.SetActive(true);
    }
    public virtual void Close()
    {
        G.SetActive(false);
    }
}
