// Stand-in for Squirrel's update manager, which no registry serves for this program. It reads the
// feed's RELEASES file and downloads the full packages newer than the running program beside it;
// installing them is the updater's own work and is not rebuilt here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Squirrel
{
    public class UpdateInfo
    {
        /// <summary>
        /// File names of the newer full packages, as RELEASES lists them.
        /// </summary>
        public List<string> ReleasesToApply { get; } = new List<string>();
    }

    public class UpdateManager : IDisposable
    {
        readonly string url;
        readonly WebClient client = new WebClient();

        public UpdateManager(string url)
        {
            this.url = url.TrimEnd('/');
        }

        /// <summary>
        /// Each line of RELEASES reads "SHA1 file-name size", the version in names such as
        /// DashBar-1.2.0-full.nupkg.
        /// </summary>
        public async Task<UpdateInfo> CheckForUpdate()
        {
            Version running = Assembly.GetEntryAssembly().GetName().Version;
            string releases = await client.DownloadStringTaskAsync(url + "/RELEASES");
            UpdateInfo info = new UpdateInfo();
            foreach (string line in releases.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string file = line.Split(' ')[1];
                Match m = Regex.Match(file, @"-(\d+(\.\d+)+)-full\.nupkg$");
                if (m.Success && new Version(m.Groups[1].Value) > running)
                {
                    info.ReleasesToApply.Add(file);
                }
            }
            return info;
        }

        internal Task Download(string file)
        {
            return client.DownloadFileTaskAsync(url + "/" + file, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file));
        }

        public void Dispose()
        {
            client.Dispose();
        }
    }

    public static class EasyModeMixin
    {
        public static async Task UpdateApp(UpdateManager manager)
        {
            UpdateInfo info = await manager.CheckForUpdate();
            foreach (string file in info.ReleasesToApply)
            {
                await manager.Download(file);
            }
        }
    }
}
