using Vivid.App;

namespace SampleBase
{
    /// <summary>
    /// The window every sample runs in: 1024x768, tall enough for the lowest UI window.
    /// </summary>
    public class SampleApp : VividApp
    {
        public SampleApp() : base("Vivid Sample", 1024, 768)
        {
        }
    }
}
