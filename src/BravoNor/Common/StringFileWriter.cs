/*
 * Implements FileWriter by passing each write, flush and close straight to the TextWriter supplied
 * in the constructor.
 */
using System.IO;

namespace BravoNor.Common
{
  public class StringFileWriter : FileWriter
  {
    private readonly TextWriter Writer;

    public StringFileWriter(TextWriter writer)
    {
      this.Writer = writer;
    }

    public void Write(string contents)
    {
      this.Writer.Write(contents);
    }

    public void Flush()
    {
      this.Writer.Flush();
    }

    public void Close()
    {
      this.Writer.Close();
    }
  }
}
