using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Licensing;
using Xunit;

namespace App.Tests
{
    public class ImageManagerTests
    {
        private static string SavePicture(Color color)
        {
            string path = Path.Combine(Path.GetTempPath(), "manager-" + Guid.NewGuid().ToString("N") + ".png");
            using (Bitmap bitmap = new Bitmap(40, 30))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.Clear(color);
                bitmap.Save(path);
            }
            return path;
        }

        [Fact]
        public void ToggleOpensAndClosesTheManagerAmongTheMdiChildren()
        {
            using (MainForm main = new MainForm())
            {
                main.Show();
                main.ToggleImageManager(null, EventArgs.Empty);
                Assert.Single(main.MdiChildren.OfType<ThumbnailForm>());
                main.ToggleImageManager(null, EventArgs.Empty);
                Assert.Empty(main.MdiChildren.OfType<ThumbnailForm>());
            }
        }

        /// <summary>The manager's cell n stands for MdiChildren[n], so the new picture must be there.</summary>
        [Fact]
        public void PictureOpenedWhileOpenJoinsTheGridAtItsChildIndex()
        {
            using (MainForm main = new MainForm())
            {
                main.Show();
                Assert.True(main.OpenDocument(SavePicture(Color.Red)));
                main.ToggleImageManager(null, EventArgs.Empty);
                Assert.True(main.OpenDocument(SavePicture(Color.Blue)));

                ThumbnailForm manager = main.MdiChildren.OfType<ThumbnailForm>().Single();
                IList pictures = (IList)typeof(ThumbnailForm)
                    .GetField("pictList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);
                Assert.Equal(2, pictures.Count);
                for (int cell = 0; cell < pictures.Count; cell++)
                    Assert.Same(pictures[cell], (main.MdiChildren[cell] as ImageEditorForm)?.Picture);
            }
        }
    }
}
