/*
 * Tests that Save and Load round-trip a project, keeping sort folder order and clearing IsDirty,
 * and that Load rejects XML whose root is not OrganizerProject.
 */
using System.IO;

using Organizer.ViewModels;
using Xunit;

namespace Organizer.Tests
{
    public class ProjectViewModelTests
    {
        [Fact]
        public void SavedProjectLoadsBackTheSameAndClean()
        {
            string fileName = Path.GetTempFileName();
            ProjectViewModel saved = new ProjectViewModel();
            saved.ImageFolderName = "/photos/unsorted";
            saved.SortFolders.Add("/photos/cats");
            saved.SortFolders.Add("/photos/dogs");
            saved.IsDirty = true;

            saved.Save(fileName);

            ProjectViewModel loaded = new ProjectViewModel();
            // The existing entry and dirty flag show that Load replaces the sort folders rather
            // than appending, and resets IsDirty.
            loaded.SortFolders.Add("/old");
            loaded.IsDirty = true;
            loaded.Load(fileName);
            File.Delete(fileName);

            Assert.False(saved.IsDirty);
            Assert.False(loaded.IsDirty);
            Assert.Equal("/photos/unsorted", loaded.ImageFolderName);
            Assert.Equal(new[] { "/photos/cats", "/photos/dogs" }, loaded.SortFolders);
        }

        [Fact]
        public void LoadOfAFileThatIsNotAProjectThrows()
        {
            string fileName = Path.GetTempFileName();
            // Well-formed XML with another root, so the failure comes from the root-name check
            // rather than parsing.
            File.WriteAllText(fileName, "<settings><ImageFolder>/photos</ImageFolder></settings>");

            try
            {
                Assert.Throws<InvalidDataException>(() => new ProjectViewModel().Load(fileName));
            }
            finally
            {
                // Runs in finally so the temp file is removed even when the assertion fails.
                File.Delete(fileName);
            }
        }
    }
}
