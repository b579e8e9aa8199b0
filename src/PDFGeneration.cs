/*
 * Builds a PDF headed with the current user's name, with one paragraph per achievement that user
 * has passed, then hands its file URL to OpenURL.
 */
using UnityEngine;
using System.IO;
using System.Linq;
using iTextSharp.text.pdf;
using PdfDocument = iTextSharp.text.Document;
using PdfParagraph = iTextSharp.text.Paragraph;

public class PDFGeneration : MonoBehaviour {
  /// <summary>
  /// Writes the user's unlocked achievements to a PDF under persistentDataPath and opens it.
  /// </summary>
  public void GeneratePDF() {
    string path = Path.Combine(Application.persistentDataPath, "Achievements.pdf");
    using (var stream = File.Create(path)) {
      var document = new PdfDocument();
      PdfWriter.GetInstance(document, stream);
      document.Open();
      document.Add(new PdfParagraph("Achievements of " + Session.current.GetUserName()));
      // GetAchievements sets each passed flag for the current session before the filter reads it.
      foreach (var achievement in Session.current.GetAchievements().Where(a => a.passed))
        document.Add(new PdfParagraph(achievement.name + ": " + achievement.description));
      // Close runs before the using block disposes the stream, so the document is finished while
      // the file is still open.
      document.Close();
    }
    Application.OpenURL("file://" + path);
  }
}
