/*
 * Drives VNUIManager through one character's life on screen, reading positions and scales from the
 * character's Transform and fades from its child SpriteRenderer as Engine time passes. Positions
 * are given in hundredths, so 50 becomes x 0.5. Sizes are given in fiftieths of the normal scale,
 * so 50 becomes scale 1 and 100 becomes scale 2.
 */
using UnityEngine;
using Xunit;

public class CharacterTests : SceneTest
{
    Transform Character(string key)
    {
        return Manager.m_CharDictionary[key].transform;
    }

    [Fact]
    public void CharacterFadesInMovesScalesLeavesAndComesBack()
    {
        Manager.BGChange("Park");
        Assert.Equal("Park", Find<SpriteRenderer>("Background").sprite.name);
        Manager.InstantiateSprite(50, 50, "Alex");
        Assert.Equal(0.5f, Character("Alex").position.x);
        Assert.Equal(1f, Character("Alex").localScale.x);
        Engine.Run(1f);
        SpriteRenderer sprite = Character("Alex").GetComponentInChildren<SpriteRenderer>();
        Assert.Equal(1f, sprite.color.a);
        Assert.False(sprite.GetComponent<TweenFade>().enabled);

        // CharMove takes the duration before the target, while CharScale takes the size first.
        // After 1.5 s both one-second tweens have ended and switched their components off.
        Manager.CharMove("Alex", 1f, -50);
        Manager.CharScale("Alex", 100, 1f);
        Engine.Run(1.5f);
        Assert.Equal(-0.5f, Character("Alex").position.x, 3);
        Assert.Equal(2f, Character("Alex").localScale.x, 3);
        Assert.False(Character("Alex").GetComponent<TweenMove>().enabled || Character("Alex").GetComponent<TweenScale>().enabled);

        // The Transform is held so the fade-out can be followed. At 0.3 s it still exists with
        // alpha below 1, and by 0.6 s Unity's null comparison reports it destroyed.
        Transform leaving = Character("Alex");
        Manager.DestroySprite("Alex");
        Engine.Run(0.3f);
        Assert.True(leaving != null && sprite.color.a < 1f);
        Engine.Run(0.3f);
        Assert.True(leaving == null);
        Manager.InstantiateSprite(0, 50, "Alex");
        Manager.InstantiateSprite(20, 50, "Lilian");
        Manager.DestroyAllSprite();
        // No Engine.Run comes before this check, so DestroyAllSprite leaves no TweenMove to find
        // straight away.
        Assert.Null(Object.FindObjectOfType<TweenMove>());
    }

    [Fact]
    public void PositionsAndSizesAreClampedAndUnknownCharactersReported()
    {
        // Out-of-range values are clamped: 300 and -300 become x 1 and -1, and sizes 200 and -5
        // become scale 2 and 0.
        Manager.InstantiateSprite(300, 200, "Alex");
        Manager.InstantiateSprite(-300, -5, "Lilian");
        Assert.Equal(1f, Character("Alex").position.x);
        Assert.Equal(2f, Character("Alex").localScale.x);
        Assert.Equal(-1f, Character("Lilian").position.x);
        Assert.Equal(0f, Character("Lilian").localScale.x);
        Manager.CharScale("Jojo", 50, 1f);
        Manager.DestroySprite("Jojo");
        Assert.Contains("Attempting to scale character that is not existing", Log.ToString());
        Assert.Contains("Attempting to destroy character that is not existing", Log.ToString());
    }
}
