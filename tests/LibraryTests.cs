/*
 * Checks library and data types directly, with no match or menu running: the Cypher shift,
 * MultiKeyDictionary's indexer, how SPSpriteInfo picks its name and size, and the HP bar at half.
 */
using System.Collections.Generic;
using Core.Security;
using SimpleSpritePacker;
using UnityEngine;
using Xunit;

/// <summary>
/// The library and data API and the HP bar, no game launched.
/// </summary>
public class LibraryTests
{
    [Fact]
    public void CypherShiftsWithinTheAlphabetAndKeepsTheRest()
    {
        // Letters shift by the key through one alphabet and wrap from its end back to its start,
        // so "9" + 1 is "a". Other characters stay as they are, and spaces at the two ends are
        // dropped.
        Assert.Equal("bcA", Cypher.getStringCypher("abz", 1));
        Assert.Equal("a", Cypher.getStringCypher("9", 1));
        Assert.Equal("b c\\d", Cypher.getStringCypher(" a b\\c ", 1));
        Assert.Equal("!k-", Cypher.getStringCypher("!a-", 10));
        Assert.Equal("", Cypher.getStringCypher("abc", Constant.RESOURCE.Length));
    }

    [Fact]
    public void MultiKeyDictionaryIndexerAddsButContainsKeyDoesNot()
    {
        var d = new MultiKeyDictionary<int, string, int>();
        Assert.False(d.ContainsKey(1, "a"));
        Assert.Empty(d);
        // Reading d[k] for a missing outer key adds an empty inner dictionary, so reading d[2]
        // raises Count to 2. ContainsKey never adds anything.
        d[1]["a"] = 5;
        Assert.True(d.ContainsKey(1, "a"));
        Assert.False(d.ContainsKey(1, "b"));
        Assert.Empty(d[2]);
        Assert.Equal(2, d.Count);
    }

    [Fact]
    public void SpriteInfoTakesNameAndSizeFromTargetOrSourceAndSortsByName()
    {
        var target = new Sprite { name = "b", rect = new Rect(0, 0, 8, 4) };
        // The name comes from targetSprite when one is set. The size comes from source: a
        // texture's width and height or a sprite's rect. Without a source it is the target's rect,
        // and any other source type gives zero.
        var byTarget = new SPSpriteInfo { targetSprite = target, source = new Texture2D(2, 3) { name = "z" } };
        var bySource = new SPSpriteInfo { source = new Sprite { name = "a", rect = new Rect(0, 0, 5, 6) } };
        Assert.Equal("b", byTarget.name);
        Assert.Equal(new Vector2(2, 3), byTarget.sizeForComparison);
        Assert.Equal(new Vector2(5, 6), bySource.sizeForComparison);
        Assert.Equal(new Vector2(8, 4), new SPSpriteInfo { targetSprite = target }.sizeForComparison);
        Assert.Equal(Vector2.zero, new SPSpriteInfo { source = new AudioClip(), targetSprite = target }.sizeForComparison);
        Assert.Equal("", new SPSpriteInfo().name);
        var list = new List<SPSpriteInfo> { byTarget, bySource };
        list.Sort();
        Assert.Same(bySource, list[0]);
    }

    [Fact]
    public void HpBarAtHalfMovesLeftAndHalvesTheBar()
    {
        HPBar bar = new GameObject("bar").AddComponent<HPBar>();
        bar.m_CurrentHpBar = new GameObject("fill").AddComponent<SpriteRenderer>();
        bar.SetCurrentPercentHP(50);
        Assert.Equal(-0.08f, bar.m_CurrentHpBar.transform.localPosition.x, 5);
        Assert.Equal(0.5f, bar.m_CurrentHpBar.transform.localScale.x, 5);
    }
}
