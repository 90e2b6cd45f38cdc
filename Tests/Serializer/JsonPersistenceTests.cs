/*
 * Checks that saved player data, quest data and an asset-paths manifest survive a round trip
 * through the engine's JSON serializers, and that the file system wrapper deletes and copies save
 * folders. Each test builds its own data, writes it, reads it back and compares values. The file
 * tests each work in a temp folder of their own.
 */
using System.Collections.Generic;
using System.IO;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Utilities;
using Xunit;

namespace BravoNor.Tests.Serializer
{
    // Saved player data goes to JSON and back through the engine's wrapper.
    public class JsonPersistenceTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test gets a fresh wrapper.
        /// </summary>
        private readonly JsonClassDeserializationWrapper Json = new JsonClassDeserializationWrapper { ChannelLogger = new NullLogger() };

        [Fact]
        public void PlayerInventoryReadsBackEqualAndEventProgressKeepsItsSavedKeys()
        {
            var inventory = new PlayerInventory { GemsEarned = 40, InstallDate = 1700000000 };
            inventory.Cards[101] = 2;
            // Only Points and Done are set; Started keeps its default, which the read-back expects
            // as 0.
            inventory.Events["spring"] = new EventProgress { Points = 3, Done = 1 };
            inventory.DailyBattleProgress["plants"] = new List<int> { 1, 0, 1 };

            string json = Json.Serialize(typeof(PlayerInventory), inventory);
            var copy = Json.Deserialize<PlayerInventory>(json);

            // Done is written under the key "Ended", and no "Started" key appears in the text, yet
            // the copy still reads Started as 0.
            Assert.Contains("\"Ended\":1", json);
            Assert.DoesNotContain("Started", json);
            Assert.Equal(40, copy.GemsEarned);
            Assert.Equal(1700000000, copy.InstallDate);
            Assert.Equal(2, copy.Cards[101]);
            Assert.Equal(new[] { 1, 0, 1 }, copy.DailyBattleProgress["plants"]);
            EventProgress spring = copy.Events["spring"];
            // Compared as one array, so a mismatch shows all three fields at once.
            Assert.Equal(new[] { 3, 0, 1 }, new[] { spring.Points, spring.Started, spring.Done });
        }

        [Fact]
        public void EnumsAreWrittenAsNumbersAndReadFromNumbersOrNames()
        {
            string json = Json.Serialize(typeof(ClientQuestData), new ClientQuestData { Id = "q1", QuestType = QuestType.Hero });

            // Hero is written as its number, 4, not as its name.
            Assert.Contains("\"QuestType\":4", json);
            Assert.Equal(QuestType.Hero, Json.Deserialize<ClientQuestData>(json).QuestType);
            // Reading also accepts the enum's name given as a string.
            Assert.Equal(QuestType.Linear, Json.Deserialize<ClientQuestData>("{\"Id\":\"q2\",\"QuestType\":\"Linear\"}").QuestType);
            // An unknown name makes reading throw, with the bad value named in the message.
            var error = Assert.ThrowsAny<System.Exception>(() => Json.Deserialize<ClientQuestData>("{\"QuestType\":\"Sideways\"}"));
            Assert.Contains("Sideways", error.Message);
        }

        // The content's asset paths manifest written as JSON reads back with each bundle's dependencies.
        [Fact]
        public void AnAssetPathsManifestWrittenAsJsonReadsBackItsBundlesDependencies()
        {
            var manifest = new AssetPathsManifest();
            manifest.Populate(new[] { new ScrapedBundleData { Name = "cards", Dependencies = new[] { "shared", "fonts" }, IncludedAssetPaths = new[] { "Assets/Resources/card.png" } } });

            // This test uses the FastJsonSerializer pair, not the wrapper used above.
            string json = FastJsonSerializer.FastJsonSerializer.Serialize(manifest);
            var copy = FastJsonSerializer.FastJsonDeserializer.Deserialize<AssetPathsManifest>(json);

            Assert.Equal(new[] { "shared", "fonts" }, copy.GetAllDependencies("cards"));
            // The map keys the included asset by its path without the ".png" extension, and its
            // entry names the "cards" bundle.
            Assert.Equal("cards", copy.AssetPathsMap["Assets/Resources/card"].Bn);
        }

        // The file system the saves go through deletes a folder named to it, with what it holds.
        [Fact]
        public void DeletingAFolderThroughTheFileSystemRemovesItAndItsFiles()
        {
            // The GUID suffix keeps this run's folder apart from any other.
            string folder = Path.Combine(Path.GetTempPath(), "BravoNorSaves" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "User"), "{}");

            // DeleteFile is handed a directory path and must remove it together with the "User"
            // file inside it.
            FileSystemImpl.GetInstance().DeleteFile(folder);

            Assert.False(Directory.Exists(folder));
        }

        // Saved player data copied to another folder, as the start's storage migration copies it,
        // stands under the new folder's name once the copy is done.
        [Fact]
        public void AFolderOfSavesCopiedThroughTheFileSystemStandsUnderItsNewName()
        {
            string folder = Path.Combine(Path.GetTempPath(), "BravoNorSaves" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "PlayerData"));
            File.WriteAllText(Path.Combine(folder, "PlayerData", "User"), "{}");

            // The target folder "Internal" does not exist before the copy, so the copy must create
            // it.
            new DirectoryCopierImpl().Copy(Path.Combine(folder, "PlayerData"), Path.Combine(folder, "Internal"), FileSystemImpl.GetInstance());

            Assert.Equal("{}", File.ReadAllText(Path.Combine(folder, "Internal", "User")));
            // Removes the whole temp tree, since the test made it.
            Directory.Delete(folder, true);
        }
    }
}
