/*
 * Checks GamePlay's flows by calling its public methods and GameScene.Drag, then comparing Show's
 * text, the audio sources' playing flags and the console lines that the ad stubs print. Step is
 * the usual way to act: it runs every coroutine the action started to its end, so a check after it
 * sees the finished screen, while a bare call checks the state midway. ToCookPanel and ToMakePanel
 * replay the burger flow up to a panel, so later tests can start there.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's scene, clock and the game's selections are static, shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays each job of the game through the example's scene and drag, a fresh scene a test.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test builds, awakens and starts its own
    /// scene.
    /// </summary>
    readonly GameScene scene = new GameScene();

    GamePlay game => scene.gamePlay;

    /// <summary>
    /// Throws KeyNotFoundException for a name GameScene never made. For a repeated name such as
    /// "Next", it gives the last object made.
    /// </summary>
    GameObject O(string name) => scene.objects[name];

    /// <summary>
    /// This is the AudioSource that AudioManager's Awake attached for that sound, looked up by the
    /// sound's name.
    /// </summary>
    AudioSource Sound(string name) => O("AudioManager").GetComponent<AudioManager>().sounds.First(s => s.name == name).source;

    /// <summary>
    /// The clock only moves inside PassTime, so without it a coroutine the click started would
    /// still be waiting at its first yield.
    /// </summary>
    static void Step(Action click)
    {
        click();
        EngineHost.PassTime();
    }

    /// <summary>
    /// Captures what the ad and sound stubs print through Debug.Log. The finally block puts the
    /// console back even when the action throws.
    /// </summary>
    static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>
    /// The order matters: shop, then the item to serve, then bread, then patty, which reaches the
    /// cook panel with only the chosen raw patty shown.
    /// </summary>
    void ToCookPanel(int bread, int patti)
    {
        Step(game.Shop1);
        game.SetItemIndex(0);
        Step(() => game.SelectBread(bread));
        Step(() => game.SelectPatti(patti));
    }

    void ToMakePanel(int bread, int patti)
    {
        ToCookPanel(bread, patti);
        // Frying waits in a coroutine, so this Step lets it end and the fried patty appear before
        // it is plated.
        Step(() => GameScene.Drag(O("nonFriedPatties[" + patti + "]"), O("Pan")));
        Step(() => GameScene.Drag(O("panFriedPatties[" + patti + "]"), O("Plate")));
    }

    [Fact]
    public void StartShowsOnlyTheLevelPickerWithMenuMusic()
    {
        // After Awake and Start, only the level picker is left active among the screens.
        Assert.Equal("levelCanvas", scene.Show());
        AudioSource music = O("SoundManager").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.Equal("Menu", music.clip.name);
    }

    [Theory]
    [InlineData("Shop1", "shop1Canvas {menuPanel}")]
    [InlineData("Shop2", "shop2Canvas {menu_Panel}")]
    public void EnteringAShopShowsTheLoadingScreenThenItsMenu(string shop, string menu)
    {
        // Reflection picks Shop1 or Shop2 by name. There is no PassTime here, so the loading
        // screen is still shown over the picker.
        typeof(GamePlay).GetMethod(shop).Invoke(game, null);
        Assert.Equal("levelCanvas\nLevelLoading", scene.Show());
        EngineHost.PassTime();
        Assert.Equal(menu, scene.Show());
    }

    [Fact]
    public void ChoosingBreadAndPattyOpensTheCookPanelWithOnlyThatRawPatty()
    {
        Step(game.Shop1);
        Step(() => game.SelectBread(1));
        Assert.Equal("shop1Canvas {meatPanel}", scene.Show());
        Step(() => game.SelectPatti(1));
        // The other patty stays hidden, and children print in creation order, so the patty comes
        // before Pan and Plate.
        Assert.Equal("shop1Canvas {cookPanel {nonFriedPatties[1] Pan Plate}}", scene.Show());
    }

    [Fact]
    public void DroppingTheRawPattyOnThePanFriesItWithTheFrySound()
    {
        ToCookPanel(0, 1);
        // A true result only means a drag was delivered; the fry sound and the pan patty are what
        // show that the drop was taken.
        Assert.True(GameScene.Drag(O("nonFriedPatties[1]"), O("Pan")));
        Assert.True(Sound(Constants.FRY_SOUND).isPlaying);
        Assert.Equal("shop1Canvas {cookPanel {panNonFriedPatties[1] Pan Plate}}", scene.Show());
        // Once time has passed, the fry sound stops and the fried patty replaces the raw one on
        // the pan.
        EngineHost.PassTime();
        Assert.False(Sound(Constants.FRY_SOUND).isPlaying);
        Assert.Equal("shop1Canvas {cookPanel {panFriedPatties[1] Pan Plate}}", scene.Show());
    }

    [Fact]
    public void PlatingTheFriedPattyOpensTheMakePanelWithTheChosenBunAndPattyAndNoNext()
    {
        ToMakePanel(1, 0);
        Assert.Equal("shop1Canvas {makePanel {breadLowerSlice[1] iceBurg patties[0]}}", scene.Show());
    }

    [Fact]
    public void IngredientsFillTheLayersInOrderAndShowNext()
    {
        ToMakePanel(0, 1);
        game.ShowIngredient(3);
        game.ShowIngredient(1);
        Assert.Equal("shop1Canvas {makePanel {Next breadLowerSlice[0] iceBurg patties[1] layers[0]=ingredients[3] layers[1]=ingredients[1]}}", scene.Show());
        // One index per layer; the third layer is still unused here and reads 0.
        Assert.Equal(new[] { 3, 1, 0 }, game.ingredientsIndex);
    }

    [Fact]
    public void TheLastLayerAddsTheUpperBunAndServesByItselfAndFurtherIngredientsAreIgnored()
    {
        ToMakePanel(1, 1);
        // Three ingredients fill every layer, and the fourth (3) finds none left. The PassTime
        // that follows lets the serve panel open on its own.
        foreach (int i in new[] { 2, 0, 1, 3 }) game.ShowIngredient(i);
        EngineHost.PassTime();
        Assert.Equal(new[] { 2, 0, 1 }, game.ingredientsIndex);
        Assert.Equal("servePanel {servingItems[0]}\nshop1Canvas {makePanel {Next breadLowerSlice[1] breadUpperSlice[1] iceBurg patties[1] "
            + "layers[0]=ingredients[2] layers[1]=ingredients[0] layers[2]=ingredients[1]}}", scene.Show());
    }

    [Fact]
    public void ResetMakePanelClearsTheStackBackToTheLowerBun()
    {
        ToMakePanel(1, 0);
        game.ShowIngredient(2);
        // The layers are cleared, but Next stays shown, as the expected string shows.
        game.ResetMakePanel();
        Assert.Equal("shop1Canvas {makePanel {Next breadLowerSlice[1] iceBurg patties[0]}}", scene.Show());
        game.ShowIngredient(1);
        Assert.Equal("shop1Canvas {makePanel {Next breadLowerSlice[1] iceBurg patties[0] layers[0]=ingredients[1]}}", scene.Show());
    }

    [Fact]
    public void NextServesOnlyTheChosenItemInEitherShop()
    {
        ToMakePanel(0, 0);
        game.ShowIngredient(0);
        Step(game.Next);
        Assert.StartsWith("servePanel {servingItems[0]}\n", scene.Show());
        Step(game.Home);
        Step(game.Shop2);
        // The item index picks which serving item the serve panel will show, here servingItems[3].
        game.SetItemIndex(3);
        Step(game.PizzaPanel);
        Step(game.NextShop2);
        Assert.StartsWith("servePanel {servingItems[3]}\n", scene.Show());
    }

    [Fact]
    public void FriesAreFriedInTheMachineThenPlatedWithNext()
    {
        Step(game.Shop1);
        Step(game.MakeFrys);
        Assert.Equal("shop1Canvas {fryPanel {frys Machine FrysPlate}}", scene.Show());
        Step(() => GameScene.Drag(O("frys"), O("Machine")));
        Assert.Equal("shop1Canvas {fryPanel {animatedFrys Machine FrysPlate}}", scene.Show());
        Step(() => GameScene.Drag(O("animatedFrys"), O("FrysPlate")));
        Assert.Equal("shop1Canvas {fryPanel {friedFrys Machine FrysPlate Next}}", scene.Show());
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void FriesCannotBeDraggedWhileFrying(bool secondRound)
    {
        Step(game.Shop1);
        if (secondRound)
        {
            Step(game.MakeFrys);
            Step(() => GameScene.Drag(O("frys"), O("Machine")));
            Step(() => GameScene.Drag(O("animatedFrys"), O("FrysPlate")));
            Step(game.Home);
            Step(game.Shop1);
        }
        Step(game.MakeFrys);
        // No Step here: the frying coroutine is still waiting, so the animator is running and the
        // plate drop is refused.
        GameScene.Drag(O("frys"), O("Machine"));
        Assert.True(O("animatedFrys").GetComponent<Animator>().enabled);
        Assert.False(GameScene.Drag(O("animatedFrys"), O("FrysPlate")));
        Assert.Equal("shop1Canvas {fryPanel {animatedFrys Machine FrysPlate}}", scene.Show());
    }

    [Fact]
    public void TheHotDogPanelOpensWithNoSauceAndShowsTheChosenOne()
    {
        Step(game.Shop2);
        Step(game.HotDogPanel);
        Assert.Equal("shop2Canvas {hotDogPanel}", scene.Show());
        game.ShowSauce(1);
        Assert.Equal("shop2Canvas {hotDogPanel {sauces[1]}}", scene.Show());
    }

    [Fact]
    public void ThePizzaPanelOpensWithNoToppingAndShowsTheChosenOneWithItsImage()
    {
        Step(game.Shop2);
        Step(game.PizzaPanel);
        Assert.Equal("shop2Canvas {pizzaPanel}", scene.Show());
        game.ShowPizzaIngs(1);
        Assert.Equal("shop2Canvas {pizzaPanel {ings[1]=pizzaIngsImages[1]}}", scene.Show());
    }

    [Fact]
    public void HomeGoesBackToTheLevelPickerWithEveryShopPanelHidden()
    {
        Step(game.Shop2);
        game.SetItemIndex(2);
        Step(game.HotDogPanel);
        Step(game.NextShop2);
        Step(game.Home);
        // The shop canvas stays active after Home, but with every panel hidden it prints as a bare
        // name.
        Assert.Equal("levelCanvas\nshop2Canvas", scene.Show());
    }

    [Theory]
    [InlineData(null)]
    [InlineData("Plate")]
    public void ADropAwayFromTheItemsOwnTargetSnapsBackAndDoesNothing(string target)
    {
        ToCookPanel(0, 0);
        GameObject patty = O("nonFriedPatties[0]");
        // A null target drops away from everything; Plate is a target, but not the one the raw
        // patty's category names. Either way, the patty returns to its slot at x = -200 at normal
        // scale.
        Step(() => GameScene.Drag(patty, target == null ? null : O(target)));
        Assert.Equal(new Vector3(-200f, 0f, 0f), patty.transform.localPosition);
        Assert.Equal(Vector3.one, patty.transform.localScale);
        Assert.Equal("shop1Canvas {cookPanel {nonFriedPatties[0] Pan Plate}}", scene.Show());
    }

    [Fact]
    public void AnAdMobInterstitialIsShownBetweenStepsWhenTheNetworkIsReachable()
    {
        // internetReachability is static and outlives each test, so every ad test sets it
        // explicitly.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Assert.Contains("ad: AdMob interstitial", Output(() => Step(game.Shop1)));
    }

    [Theory]
    [InlineData(NetworkReachability.NotReachable, false)]
    [InlineData(NetworkReachability.ReachableViaLocalAreaNetwork, true)]
    public void NoAdIsShownWithoutNetworkOrMyAdsAndTheStepStillCompletes(NetworkReachability network, bool withoutMyAds)
    {
        Application.internetReachability = network;
        // The stub destroys at once, so MyAds.Instance now compares equal to null for the rest of
        // this test.
        if (withoutMyAds) UnityEngine.Object.Destroy(O("MyAds"));
        Assert.DoesNotContain("ad:", Output(() => Step(game.Shop1)));
        Assert.Equal("shop1Canvas {menuPanel}", scene.Show());
    }

    [Fact]
    public void TheServeStepPrefersUnityAdsOverAdMob()
    {
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        ToMakePanel(0, 0);
        game.ShowIngredient(0);
        string output = Output(() => Step(game.Next));
        Assert.Contains("ad: Unity Ads interstitial", output);
        // Both ad stubs report as ready here, yet only the Unity Ads line appears.
        Assert.DoesNotContain("AdMob", output);
    }

    [Fact]
    public void SoundEffectsPlayAndStopByName()
    {
        AudioManager audio = O("AudioManager").GetComponent<AudioManager>();
        audio.Play(Constants.BUTTON_SOUND);
        Assert.True(Sound(Constants.BUTTON_SOUND).isPlaying);
        Assert.False(Sound(Constants.FRY_SOUND).isPlaying);
        audio.Stop(Constants.BUTTON_SOUND);
        Assert.False(Sound(Constants.BUTTON_SOUND).isPlaying);
    }

    [Fact]
    public void MusicFollowsItsClipAndPlaysPausesAndStops()
    {
        SoundManager music = O("SoundManager").GetComponent<SoundManager>();
        AudioSource source = O("SoundManager").GetComponent<AudioSource>();
        Assert.True(music.isMenu());
        Assert.False(music.isGamePlay());
        music.setGameClip();
        Assert.True(music.isGamePlay());
        Assert.False(music.isMenu());
        music.pauseAudio();
        Assert.False(source.isPlaying);
        music.playAudio();
        Assert.True(source.isPlaying);
        music.stopAudio();
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void ASecondSoundManagerDestroysItselfAndTheFirstStays()
    {
        GameObject second = new GameObject("SoundManager");
        second.AddComponent<SoundManager>();
        // Delivered by hand, since GameScene only sends Awake to the objects it made. After this,
        // only the first SoundManager is found.
        second.SendMessage("Awake");
        Assert.Equal(new UnityEngine.Object[] { O("SoundManager").GetComponent<SoundManager>() }, UnityEngine.Object.FindObjectsOfType(typeof(SoundManager)));
    }
}
