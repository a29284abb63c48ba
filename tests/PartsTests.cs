/*
 * Checks single parts through the simulated host: page areas loaded from a book, page metadata
 * names, key storage in files, the press animation of a button, service start-up, and component
 * helpers. Each test starts from Host.Reset, and the tests that turn on the shared mouse
 * processor's capture flag turn it off again in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EduUtils.Events;
using EduUtils.Interface.VirtualRevista.Areas;
using Example;
using UnityEngine;
using Xunit;

public class PartsTests
{
    [Fact]
    public void PageAreaReportsClickOverAndExitWhileCapturing()
    {
        Host.Reset();
        Host.Output = TextWriter.Null;
        var log = new List<string>();
        ClickablePageArea[] areas = Book.Load(log.Add);
        SpriteRenderer overlay = areas[0].GetComponent<SpriteRenderer>();
        try
        {
            Host.Frame();
            Host.Click(areas[0].gameObject);
            Host.Click(areas[1].gameObject);
            Host.PointerEnter(areas[0].gameObject);
            // Entering an area sets its overlay to a quarter grey, and leaving it clears the alpha
            // to 0.
            Assert.Equal(new Color(0.25f, 0.25f, 0.25f, 0.25f), overlay.color);
            Host.PointerExit(areas[0].gameObject);
            Assert.Equal(0, overlay.color.a);
            // Clicks report the area's page name, 4_1 and 5_1, while the exit report carries no
            // name.
            Assert.Equal(new[] { "OnAreaClick 4_1", "OnAreaClick 5_1", "OnAreaOver 4_1", "OnAreaExit" }, log);

            // This enter is handled while capture is still on and leaves the overlay at alpha
            // 0.25.
            Host.PointerEnter(areas[0].gameObject);
            // With capture off, neither the exit, the click nor the next enter is reported, and
            // since the exit is not handled the overlay keeps the 0.25 alpha.
            areas[0].CaptureEvents = false;
            log.Clear();
            Host.PointerExit(areas[0].gameObject);
            Host.Click(areas[0].gameObject);
            Host.PointerEnter(areas[0].gameObject);
            Assert.Empty(log);
            Assert.Equal(0.25f, overlay.color.a);
        }
        finally
        {
            // The processor is one shared instance, so the flag is cleared whatever the outcome
            // and other tests start with move events not captured.
            MouseEventProccessor.Instance.captureMouseMouveEvents = false;
        }
    }

    [Fact]
    public void MetadataNamesPageAndOneBasedIndex()
    {
        Host.Reset();
        var generator = ScriptableObject.CreateInstance<VirtualBookMetadataGenerator>();
        // A left-page area at page 4 and zero-based index 2 is named 4_3; the same area on a right
        // page is named 5_3, one page further.
        Assert.Equal("4_3", generator.Generate(new DrawnArea { Side = DrawnArea.PageSide.LEFT_PAGE }, 4, 2));
        Assert.Equal("5_3", generator.Generate(new DrawnArea { Side = DrawnArea.PageSide.RIGHT_PAGE }, 4, 2));
    }

    [Fact]
    public void StorageRoundTripsAndFallsBackToDefault()
    {
        Host.Reset();
        Host.Output = TextWriter.Null;
        // A fresh suffix keeps these files apart from those of any other run, and finally deletes
        // both files.
        string id = Guid.NewGuid().ToString("N");
        string stored = Path.Combine(Application.persistentDataPath, "my_key" + id);
        string bad = Path.Combine(Application.persistentDataPath, "bad" + id);
        try
        {
            // The key is trimmed and its inner space becomes an underscore in the file name, so "
            // my key…" is stored as my_key… and read back under "my key…", non-ASCII text
            // included.
            AndroidSecondaryStorage.SetKey(" my key" + id + " ", "héllo wörld");
            Assert.True(File.Exists(stored));
            Assert.Equal("héllo wörld", AndroidSecondaryStorage.GetKey("my key" + id, "none"));
            Assert.Equal("none", AndroidSecondaryStorage.GetKey("missing" + id, "none"));
            // A key holding a slash is rejected with a FormatException instead of being written.
            Assert.Throws<FormatException>(() => AndroidSecondaryStorage.SetKey("a/b" + id, "x"));
            // A file whose content is not base64 reads as the default instead of failing.
            File.WriteAllText(bad, "not base64!");
            Assert.Equal("none", AndroidSecondaryStorage.GetKey("bad" + id, "none"));
        }
        finally
        {
            File.Delete(stored);
            File.Delete(bad);
        }
    }

    [Fact]
    public void ButtonShrinksThenRestoresAndIgnoresPressesMeanwhile()
    {
        Host.Reset();
        Host.Output = TextWriter.Null;
        GameObject button = Scene.Button("b");
        Vector3 original = button.transform.localScale = new Vector3(2, 2, 2);
        Vector3 pressed = new Vector3(0.7f, 0.7f, 0.7f);
        Host.Frame();
        Host.Click(button);
        Host.Run(0.05f);
        // The pressed scale is an absolute 0.7, not a share of the original scale of 2.
        Assert.Equal(pressed, button.transform.localScale);
        // A press made while the button is shrunk is ignored; 0.12 s after the first press the
        // scale is back, so the restore comes between 0.05 and 0.12 s.
        Host.Click(button);
        Host.Run(0.07f);
        Assert.Equal(original, button.transform.localScale);
        // A new press now: the ignored one must not have left a restore due at 0.15 s.
        Host.Click(button);
        Host.Run(0.05f);
        // Pressed at 0.12 s and checked at 0.17 s, the button must still be shrunk; it is restored
        // by 0.27 s.
        Assert.Equal(pressed, button.transform.localScale);
        Host.Run(0.1f);
        Assert.Equal(original, button.transform.localScale);
    }

    [Fact]
    public void UGSInitReportsTrueOnce()
    {
        Host.Reset();
        var reports = new List<bool>();
        new GameObject("UGSInit").AddComponent<UGSInit>().UGSInitComplete += reports.Add;
        Host.Run(0.2f);
        // After 0.2 simulated seconds the event has fired exactly once, with true.
        Assert.Equal(new[] { true }, reports);
    }

    [Fact]
    public void GetOrAddComponentNeverAddsASecondCopy()
    {
        Host.Reset();
        var go = new GameObject("g");
        SpriteRenderer first = go.GetOrAddComponent<SpriteRenderer>();
        Assert.Same(first, go.GetOrAddComponent<SpriteRenderer>());
        // Both calls leave one SpriteRenderer on the object.
        Assert.Single(go.GetComponentsInChildren<SpriteRenderer>(true));
    }

    [Fact]
    public void SetColorWithChildrenReachesInactiveChildren()
    {
        Host.Reset();
        SpriteRenderer root = Scene.Renderer("root");
        SpriteRenderer child = Scene.Renderer("child", root.transform);
        SpriteRenderer grandchild = Scene.Renderer("grandchild", child.transform);
        child.gameObject.SetActive(false);
        root.SetColorWithChildren(Color.grey);
        // The colour reaches the inactive child and the grandchild below it as well as the root.
        Assert.All(new[] { root, child, grandchild }, r => Assert.Equal(Color.grey, r.color));
    }
}
