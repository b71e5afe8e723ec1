/*
 * Builds a scene by hand with a ScrollMNG and a CreateBranch on one object, then checks the block
 * pool CreateBranch fills on the first frame. It checks block tags and colliders, that ScrollMNG
 * moves blocks down, and that GetBlock hands out distinct blocks, growing the pool when it runs
 * out.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The scripts that no scene names, run by themselves.</summary>
public class UnusedScriptsTests
{
    [Fact]
    public void CreateBranchFillsAPoolThatScrollMNGMovesDownAndGetBlockHandsOut()
    {
        // An empty scene factory gives Boot a scene to load, so the components can be added to it
        // by hand.
        Engine.AddScene("Branches", () => { });
        Engine.Boot(Game.NewFolder(), "Branches");
        GameObject go = new GameObject("Branches");
        ScrollMNG scroll = go.AddComponent<ScrollMNG>();
        scroll.objectsForScroll = new System.Collections.Generic.List<GameObject>();
        CreateBranch branch = go.AddComponent<CreateBranch>();
        branch.scManager = scroll;
        // Each sprite's name equals its collider's width, so the test can check every block's
        // sprite against its collider.
        branch.Block1Sprite = new Sprite("1");
        branch.Block2Sprite = new Sprite("2");
        branch.Block3Sprite = new Sprite("3");
        branch.Block1ColSize = new Vector2(1, 1);
        branch.Block2ColSize = new Vector2(2, 2);
        branch.Block3ColSize = new Vector2(3, 3);

        Engine.Frame();
        Assert.Equal(40, scroll.objectsForScroll.Count);
        Assert.All(scroll.objectsForScroll, b => Assert.True(b.CompareTag("blocks") && b.GetComponent<BoxCollider2D>() != null));
        Assert.All(scroll.objectsForScroll, b => Assert.Equal(b.GetComponent<SpriteRenderer>().sprite.name, b.GetComponent<BoxCollider2D>().size.x.ToString()));
        float y = scroll.objectsForScroll[0].transform.position.y;
        Engine.Run(1);
        // Over Engine.Run(1), the first block drops by about one unit.
        Assert.InRange(y - scroll.objectsForScroll[0].transform.position.y, 0.95f, 1.05f);

        // Asking for 41 blocks is one more than the 40 in the pool, so the pool grows to 80.
        GameObject[] handed = Enumerable.Range(0, 41).Select(i => branch.GetBlock()).ToArray();
        Assert.Equal(41, handed.Distinct().Count());
        Assert.Equal(80, scroll.objectsForScroll.Count);
    }
}
