using System;
using System.IO;
using Sysabex.Internal.WorkBox.WBWindowsService;
using Xunit;

namespace WorkBox.Tests.Box
{
    // Starts the box service as mono-service does (OnStart), with the box folder laid out as the
    // start command lays it: \Sysabex\WorkBox\Box\ (MONO_IOMAP=all maps it to /Sysabex/WorkBox/Box).
    public sealed class BoxServiceFixture : WindowsPudelkoService
    {
        public const string BoxFolder = "/Sysabex/WorkBox/Box/";

        public BoxServiceFixture()
        {
            Directory.CreateDirectory(BoxFolder);
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string file in new[] { "Box.xml", "WBPudelkoFunctions.dll", "Sysabex.WorkBox.Common.dll" })
            {
                File.Copy(Path.Combine(bin, file), BoxFolder + file, true);
            }
            OnStart(new string[0]);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                OnStop();
            }
            base.Dispose(disposing);
        }
    }

    [CollectionDefinition("Box service")]
    public class BoxServiceCollection : ICollectionFixture<BoxServiceFixture>
    {
    }
}
