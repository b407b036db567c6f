using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace PELMEDEX.Text.RegularExpression {
   public static class RegExUtilities 
   {
      /// <summary>
      /// Tries to match string against a regular expression
      /// </summary>
      /// <param name="text">Text to validate</param>
      /// <param name="regExToMatch">Reg. expression to use</param>
      /// <returns>True or false</returns>
      public static bool ValidateText(string text, string regExToMatch)
      {
         Guard.ArgumentNotNullOrEmptyString(text, "text");
         Guard.ArgumentNotNullOrEmptyString(regExToMatch, "regExToMatch");

         try {
            return new Regex(regExToMatch).IsMatch(text);
         } catch(Exception) {
            return false;
         }
      }

      /// <summary>
      /// Make any command line-style wildcards into regular expressions
      /// </summary>
      /// <param name="text">Text to convert</param>
      /// <returns>Converted text</returns>
      public static string ReplaceCommandLineWildcards(string text)
      {
         Guard.ArgumentNotNull(text, "text");

         text = text.Replace("?", ".");
         text = text.Replace("*", ".*");

         return text;
      }

      public static string CleanHtml(string html)
      {
         // Decode URL text - 'cause emails from external servers don't always encode
         html = HttpUtility.UrlDecode(html);

         // Remove common Microsoft HTML special characters
         html = Regex.Replace(html, @"@([\x00-\x08][\x0B-\x0C][\x0E-\x20])", string.Empty, RegexOptions.IgnoreCase);

         // Remove common Microsoft HTML comments
         html = Regex.Replace(html, @"<!--((?!-->).|\s)*-->", string.Empty, RegexOptions.IgnoreCase);

         // Remove script/style code
         StringBuilder matchScriptStyleCodeBuilder = new StringBuilder();
         matchScriptStyleCodeBuilder.Append(@"(<(\s*)(\&[^\;]+;)*(\s*)(s(\s*)(\&[^\;]+;)*(\s*)c(\s*)(\&[^\;]+;)*(\s*)r(\s*)(\&[^\;]+;)*(\s*)i(\s*)(\&[^\;]+;)*(\s*)p(\s*)(\&[^\;]+;)*(\s*)t)[^>]*>[^<]*<(\s*)(\&[^\;]+;)*(\s*)\/(s(\s*)(\&[^\;]+;)*(\s*)c(\s*)(\&[^\;]+;)*(\s*)r(\s*)(\&[^\;]+;)*(\s*)i(\s*)(\&[^\;]+;)*(\s*)p(\s*)(\&[^\;]+;)*(\s*)t)[^>]*>)"); // matches everything between first <script> and last </script>
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(s(\s*)(\&[^\;]+;)*(\s*)c(\s*)(\&[^\;]+;)*(\s*)r(\s*)(\&[^\;]+;)*(\s*)i(\s*)(\&[^\;]+;)*(\s*)p(\s*)(\&[^\;]+;)*(\s*)t)[^>]*>)"); // matches <script>|<script src="abc">
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(s(\s*)(\&[^\;]+;)*(\s*)t(\s*)(\&[^\;]+;)*(\s*)y(\s*)(\&[^\;]+;)*(\s*)l(\s*)(\&[^\;]+;)*(\s*)e)[^>]*>[^<]*<(\s*)(\&[^\;]+;)*(\s*)\/(s(\s*)(\&[^\;]+;)*(\s*)t(\s*)y(\s*)(\&[^\;]+;)*(\s*)l(\s*)(\&[^\;]+;)*(\s*)e)[^>]*>)"); // matches everything between first <style> and last </style>
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(s(\s*)(\&[^\;]+;)*(\s*)t(\s*)(\&[^\;]+;)*(\s*)y(\s*)(\&[^\;]+;)*(\s*)l(\s*)(\&[^\;]+;)*(\s*)e)[^>]*>)"); // matches <style> or <style type="text/css">
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(a(\s*)(\&[^\;]+;)*(\s*)p(\s*)(\&[^\;]+;)*(\s*)p(\s*)(\&[^\;]+;)*(\s*)l(\s*)(\&[^\;]+;)*(\s*)e(\s*)(\&[^\;]+;)*(\s*)t)[^>]*>[^<]*<(\s*)(\&[^\;]+;)*(\s*)\/(a(\s*)(\&[^\;]+;)*(\s*)p(\s*)(\&[^\;]+;)*(\s*)p(\s*)(\&[^\;]+;)*(\s*)l(\s*)(\&[^\;]+;)*(\s*)e(\s*)(\&[^\;]+;)*(\s*)t)[^>]*>)"); // matches everything between applet tags
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(a(\s*)(\&[^\;]+;)*(\s*)p(\s*)(\&[^\;]+;)*(\s*)p(\s*)(\&[^\;]+;)*(\s*)l(\s*)(\&[^\;]+;)*(\s*)e(\s*)(\&[^\;]+;)*(\s*)t)[^>]*>)"); // matches applet tags
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(b(\s*)(\&[^\;]+;)*(\s*)o(\s*)(\&[^\;]+;)*(\s*)d(\s*)(\&[^\;]+;)*(\s*)y)[^>]*>)"); // matches body tags
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(e(\s*)(\&[^\;]+;)*(\s*)m(\s*)(\&[^\;]+;)*(\s*)b(\s*)(\&[^\;]+;)*(\s*)e(\s*)(\&[^\;]+;)*(\s*)d)[^>]*>[^<]*<(\s*)(\&[^\;]+;)*(\s*)\/(e(\s*)(\&[^\;]+;)*(\s*)m(\s*)(\&[^\;]+;)*(\s*)b(\s*)(\&[^\;]+;)*(\s*)e(\s*)(\&[^\;]+;)*(\s*)d)[^>]*>)"); // matches everything between embed tags
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(e(\s*)(\&[^\;]+;)*(\s*)m(\s*)(\&[^\;]+;)*(\s*)b(\s*)(\&[^\;]+;)*(\s*)e(\s*)(\&[^\;]+;)*(\s*)d)[^>]*>)"); // matches embed tags
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(f(\s*)(\&[^\;]+;)*(\s*)r(\s*)(\&[^\;]+;)*(\s*)a(\s*)(\&[^\;]+;)*(\s*)m(\s*)(\&[^\;]+;)*(\s*)e)[^>]*>[^<]*<(\s*)(\&[^\;]+;)*(\s*)\/(f(\s*)(\&[^\;]+;)*(\s*)r(\s*)(\&[^\;]+;)*(\s*)a(\s*)(\&[^\;]+;)*(\s*)m(\s*)(\&[^\;]+;)*(\s*)e)[^>]*>)"); // matches everything between frames tags
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(f(\s*)(\&[^\;]+;)*(\s*)r(\s*)(\&[^\;]+;)*(\s*)a(\s*)(\&[^\;]+;)*(\s*)m(\s*)(\&[^\;]+;)*(\s*)e)[^>]*>)"); // matches frames tags
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(f(\s*)(\&[^\;]+;)*(\s*)r(\s*)(\&[^\;]+;)*(\s*)a(\s*)(\&[^\;]+;)*(\s*)m(\s*)(\&[^\;]+;)*(\s*)e(\s*)(\&[^\;]+;)*(\s*)s(\s*)(\&[^\;]+;)*(\s*)e(\s*)(\&[^\;]+;)*(\s*)t)[^>]*>[^<]*<(\s*)(\&[^\;]+;)*(\s*)\/(f(\s*)(\&[^\;]+;)*(\s*)r(\s*)(\&[^\;]+;)*(\s*)a(\s*)(\&[^\;]+;)*(\s*)m(\s*)(\&[^\;]+;)*(\s*)e(\s*)(\&[^\;]+;)*(\s*)s(\s*)(\&[^\;]+;)*(\s*)e(\s*)(\&[^\;]+;)*(\s*)t)[^>]*>)"); // matches everything between frameset tags
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(f(\s*)(\&[^\;]+;)*(\s*)r(\s*)(\&[^\;]+;)*(\s*)a(\s*)(\&[^\;]+;)*(\s*)m(\s*)(\&[^\;]+;)*(\s*)e(\s*)(\&[^\;]+;)*(\s*)s(\s*)(\&[^\;]+;)*(\s*)e(\s*)(\&[^\;]+;)*(\s*)t)[^>]*>)"); // matches frameset tags
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(i(\s*)(\&[^\;]+;)*(\s*)f(\s*)(\&[^\;]+;)*(\s*)r(\s*)(\&[^\;]+;)*(\s*)a(\s*)(\&[^\;]+;)*(\s*)m(\s*)(\&[^\;]+;)*(\s*)e)[^>]*>[^<]*<(\s*)(\&[^\;]+;)*(\s*)\/(i(\s*)(\&[^\;]+;)*(\s*)f(\s*)(\&[^\;]+;)*(\s*)r(\s*)(\&[^\;]+;)*(\s*)a(\s*)(\&[^\;]+;)*(\s*)m(\s*)(\&[^\;]+;)*(\s*)e)[^>]*>)"); // matches everything between iframe tags
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(i(\s*)(\&[^\;]+;)*(\s*)f(\s*)(\&[^\;]+;)*(\s*)r(\s*)(\&[^\;]+;)*(\s*)a(\s*)(\&[^\;]+;)*(\s*)m(\s*)(\&[^\;]+;)*(\s*)e)[^>]*>)"); // matches iframe tags
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(l(\s*)(\&[^\;]+;)*(\s*)a(\s*)(\&[^\;]+;)*(\s*)y(\s*)(\&[^\;]+;)*(\s*)e(\s*)(\&[^\;]+;)*(\s*)r)[^>]*>[^<]*<(\s*)(\&[^\;]+;)*(\s*)\/(l(\s*)(\&[^\;]+;)*(\s*)a(\s*)(\&[^\;]+;)*(\s*)y(\s*)(\&[^\;]+;)*(\s*)e(\s*)(\&[^\;]+;)*(\s*)r)[^>]*>)"); // matches everything between layer tags
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(l(\s*)(\&[^\;]+;)*(\s*)a(\s*)(\&[^\;]+;)*(\s*)y(\s*)(\&[^\;]+;)*(\s*)e(\s*)(\&[^\;]+;)*(\s*)r)[^>]*>)"); // matches layer tags
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(l(\s*)(\&[^\;]+;)*(\s*)i(\s*)(\&[^\;]+;)*(\s*)n(\s*)(\&[^\;]+;)*(\s*)k)[^>]*>[^<]*<(\s*)(\&[^\;]+;)*(\s*)\/(l(\s*)(\&[^\;]+;)*(\s*)i(\s*)(\&[^\;]+;)*(\s*)n(\s*)(\&[^\;]+;)*(\s*)k)[^>]*>)"); // matches everything between link tags
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(l(\s*)(\&[^\;]+;)*(\s*)i(\s*)(\&[^\;]+;)*(\s*)n(\s*)(\&[^\;]+;)*(\s*)k)[^>]*>)"); // matches link tags
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(i(\s*)(\&[^\;]+;)*(\s*)l(\s*)(\&[^\;]+;)*(\s*)a(\s*)(\&[^\;]+;)*(\s*)y(\s*)(\&[^\;]+;)*(\s*)e(\s*)(\&[^\;]+;)*(\s*)r)[^>]*>[^<]*<(\s*)(\&[^\;]+;)*(\s*)\/(i(\s*)(\&[^\;]+;)*(\s*)l(\s*)(\&[^\;]+;)*(\s*)a(\s*)(\&[^\;]+;)*(\s*)y(\s*)(\&[^\;]+;)*(\s*)e(\s*)(\&[^\;]+;)*(\s*)r)[^>]*>)"); // matches everything between ilayer tags
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(i(\s*)(\&[^\;]+;)*(\s*)l(\s*)(\&[^\;]+;)*(\s*)a(\s*)(\&[^\;]+;)*(\s*)y(\s*)(\&[^\;]+;)*(\s*)e(\s*)(\&[^\;]+;)*(\s*)r)[^>]*>)"); // matches ilayer tags
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(m(\s*)(\&[^\;]+;)*(\s*)e(\s*)(\&[^\;]+;)*(\s*)t(\s*)(\&[^\;]+;)*(\s*)a)[^>]*>[^<]*<(\s*)(\&[^\;]+;)*(\s*)\/(m(\s*)(\&[^\;]+;)*(\s*)e(\s*)(\&[^\;]+;)*(\s*)t(\s*)(\&[^\;]+;)*(\s*)a)[^>]*>)"); // matches everything between meta tags
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(m(\s*)(\&[^\;]+;)*(\s*)e(\s*)(\&[^\;]+;)*(\s*)t(\s*)(\&[^\;]+;)*(\s*)a)[^>]*>)"); // matches meta tags
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(o(\s*)(\&[^\;]+;)*(\s*)b(\s*)(\&[^\;]+;)*(\s*)j(\s*)(\&[^\;]+;)*(\s*)e(\s*)(\&[^\;]+;)*(\s*)c(\s*)(\&[^\;]+;)*(\s*)t)[^>]*>[^<]*<(\s*)(\&[^\;]+;)*(\s*)\/(o(\s*)(\&[^\;]+;)*(\s*)b(\s*)(\&[^\;]+;)*(\s*)j(\s*)(\&[^\;]+;)*(\s*)e(\s*)(\&[^\;]+;)*(\s*)c(\s*)(\&[^\;]+;)*(\s*)t)[^>]*>)"); // matches everything between object tags
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(o(\s*)(\&[^\;]+;)*(\s*)b(\s*)(\&[^\;]+;)*(\s*)j(\s*)(\&[^\;]+;)*(\s*)e(\s*)(\&[^\;]+;)*(\s*)c(\s*)(\&[^\;]+;)*(\s*)t)[^>]*>)"); // matches object tags
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(i(\s*)(\&[^\;]+;)*(\s*)n(\s*)(\&[^\;]+;)*(\s*)p(\s*)(\&[^\;]+;)*(\s*)u(\s*)(\&[^\;]+;)*(\s*)t)[^>]*>[^<]*<(\s*)(\&[^\;]+;)*(\s*)\/(i(\s*)(\&[^\;]+;)*(\s*)n(\s*)(\&[^\;]+;)*(\s*)p(\s*)(\&[^\;]+;)*(\s*)u(\s*)(\&[^\;]+;)*(\s*)t)[^>]*>)"); // matches everything between input tags
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(i(\s*)(\&[^\;]+;)*(\s*)n(\s*)(\&[^\;]+;)*(\s*)p(\s*)(\&[^\;]+;)*(\s*)u(\s*)(\&[^\;]+;)*(\s*)t)[^>]*>)"); // matches input tags
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(f(\s*)(\&[^\;]+;)*(\s*)o(\s*)(\&[^\;]+;)*(\s*)r(\s*)(\&[^\;]+;)*(\s*)m)[^>]*>)"); // matches form tags
         matchScriptStyleCodeBuilder.Append(@"|(<(\s*)(\&[^\;]+;)*(\s*)(b(\s*)(\&[^\;]+;)*(\s*)a(\s*)(\&[^\;]+;)*(\s*)s(\s*)(\&[^\;]+;)*(\s*)e)[^>]*>)"); // matches base tags
         html = Regex.Replace(html, matchScriptStyleCodeBuilder.ToString(), string.Empty, RegexOptions.IgnoreCase);
         
         // Remove common Javascript functions (onclick, onmouseover, etc.)
         html = Regex.Replace(html, @"\s(on)[\w]+\s?\=\s?((\""[^\""]*\"")|(\'[^\""]*\'))", string.Empty, RegexOptions.IgnoreCase);

         // Convert absolutely positioned divs/spans to relative because they remove from the DOM flow
         html = Regex.Replace(html, @"<([^>]*)(style)(.*)(position\:)(\s)*(absolute)([^>]*)>", @"<$1$2$3$4$5relative$7>", RegexOptions.IgnoreCase);

         // Remove other common malicious scripting code
         html = Regex.Replace(html, @"(j(\s*)(\&[^\;]+;)*(\s*)a(\s*)(\&[^\;]+;)*(\s*)v(\s*)(\&[^\;]+;)*(\s*)a(\s*)(\&[^\;]+;)*(\s*)s(\s*)(\&[^\;]+;)*(\s*)c(\s*)(\&[^\;]+;)*(\s*)r(\s*)(\&[^\;]+;)*(\s*)i(\s*)(\&[^\;]+;)*(\s*)p(\s*)(\&[^\;]+;)*(\s*)t(\s*)(\&[^\;]+;)*(\s*):)", string.Empty, RegexOptions.IgnoreCase);
         html = Regex.Replace(html, @"(v(\s*)(\&[^\;]+;)*(\s*)b(\s*)(\&[^\;]+;)*(\s*)s(\s*)(\&[^\;]+;)*(\s*)c(\s*)(\&[^\;]+;)*(\s*)r(\s*)(\&[^\;]+;)*(\s*)i(\s*)(\&[^\;]+;)*(\s*)p(\s*)(\&[^\;]+;)*(\s*)t(\s*)(\&[^\;]+;)*(\s*):)", string.Empty, RegexOptions.IgnoreCase);

         return html;
      }
   }
}
