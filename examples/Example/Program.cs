using ConfigServerLib;
using System;
using WCFCommLibrary;

namespace Example
{
    public class Program
    {
        /// <summary>
        /// Saves a SceneInfo holding the words of the command line, fetches it, deletes the first
        /// scene and fetches it again.
        /// </summary>
        public static void Main(string[] args)
        {
            CommunicateWithWCF wcf = CommunicateWithWCF.Instance();
            SceneInfo scene = new SceneInfo();
            scene.Scenes.AddRange(args);
            wcf.SetInfo(scene);
            wcf.GetInfo(out scene);
            Console.WriteLine("Scenes: {0}", string.Join(" ", scene.Scenes));
            if (args.Length > 0)
            {
                try
                {
                    wcf.DeleScene(args[0]);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Delete of {0} failed: {1}", args[0], ex.Message);
                }
            }
            wcf.GetInfo(out scene);
            Console.WriteLine("Scenes: {0}", string.Join(" ", scene.Scenes));
            wcf.Close();
        }
    }
}
