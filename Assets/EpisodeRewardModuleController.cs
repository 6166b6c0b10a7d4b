/*
 * Dialog module that shows one reward, deferring its lifecycle to DialogController and adding
 * Entered and Exited callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

public class EpisodeRewardModuleController : DialogController
{
    public Image Icon = null;
    public Text Count = null;
    public Text Shadow = null;

    public EpisodeRewardModuleController()
    {

    }

    public override bool Initialize(string name)
    {
        // The base result is discarded, so this always reports success.
        base.Initialize(name);
        return true;
    }

    public override void Terminate()
    {
        base.Terminate();
    }

    public override void Enter()
    {
        base.Enter();
        Entered();
    }

    public override void Exit(bool terminate)
    {
        base.Exit(terminate);
        Exited();
    }

    /// <summary>
    /// Writes the same label to Count and Shadow, so count 3 shows "x3" in both, with the icon
    /// sprite looked up from the id.
    /// </summary>
    public void SetUp(RCRID id, int count)
    {
        this.Icon.sprite = ResourceManager.GetSprite(GameUtils.RCRIDToImageName(id));
        this.Count.text = "x" + count.ToString();
        this.Shadow.text = "x" + count.ToString();
    }
}
