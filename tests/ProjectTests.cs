using DORLERO;
using Xunit;

public class ProjectTests {
    [Fact]
    public void NewProjectHasIdProductAndSettings() {
        AGPProject proj = new AGPProject();
        Assert.Equal("AspNetMaker", proj.Product);
        Assert.Equal("16.0.6", proj.Version);
        Assert.Contains(proj.Properties, p => p.Id == "EncryptionKey" && p.Type == "String");
    }
}
