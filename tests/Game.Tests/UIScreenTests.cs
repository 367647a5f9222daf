/*
 * A UI screen opened through UIScreenLoader is recorded in the meta pool; closed, its entity goes
 * and CloseUIScreenSystem takes its GameObject away.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class UIScreenTests
{
    [Fact]
    public void ScreenOpenedAndClosedThroughTheLoaderLeavesAndRemovesItsMetaEntity()
    {
        var projectRoot = Path.Combine(Path.GetTempPath(), "uiscreen-tests-" + Guid.NewGuid().ToString("N"));
        var screensFolder = Path.Combine(projectRoot, "Assets", "Resources", "Generated", "UIScreens");
        Directory.CreateDirectory(screensFolder);
        File.WriteAllText(Path.Combine(screensFolder, "TestPopup.prefab"), ".: Canvas, UIScreen\n");
        EngineLoop.Reset();
        EngineLoop.Setup(projectRoot, Path.Combine(projectRoot, "persistent"));
        Pools.meta = null;
        var metaPool = Pools.meta;
        metaPool.CreateSystem(new CloseUIScreenSystem());

        var screen = UIScreenLoader.Load("Generated/UIScreens/TestPopup");
        var entity = metaPool.GetEntities(MetaMatcher.UIScreen).Single();
        Assert.Same(screen, entity.uIScreen.instance);
        Assert.Equal("Generated/UIScreens/TestPopup", entity.uIScreenConfiguration.path);

        var closed = false;
        screen.onClose += () => closed = true;
        screen.CloseScreen();
        EngineLoop.RunFrame();

        Assert.True(closed);
        Assert.Empty(metaPool.GetEntities(MetaMatcher.UIScreen));
        Assert.True(screen == null);
    }
}
