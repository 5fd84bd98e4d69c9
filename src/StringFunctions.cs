/// <summary>
/// Small static string helpers plus a tokenizer that keeps its text and position in shared static
/// fields: a call to NextToken with non-null text starts a new scan, and calls with null continue
/// it, so only one scan can be in progress at a time.
/// </summary>
internal static class StringFunctions {
private static string tokenText;
private static int tokenPos;
internal static string ReplaceCharAt(string text,int index,char c){
// Rebuilds the string around index, e.g. ("abc", 1, 'x') gives "a" + "x" + "c" = "axc".
return (((index>0)?text.Substring(0,index):"")+c.ToString())+((index<(text.Length-1))?text.Substring(index+1):"");}
internal static bool IsNumberChar(char c){if(char.IsDigit(c)){return true;}
return v.bpr(6473).IndexOf(c)>-1;}
internal static string SubstringFrom(string text,char c){int pos=0;if((pos=text.IndexOf(c))>-1){
return text.Substring(pos);}return null;}
internal static string SubstringFromLast(string text,char c){int pos=0;if((pos=text.LastIndexOf(c))>-1){
return text.Substring(pos);}return null;}
internal static string SubstringFrom(string text,string value){int pos=0;if((pos=text.IndexOf(value))>-1){
return text.Substring(pos);}return null;}
internal static string NextToken(string text,string delimiters){if(text!=null){tokenText=text;tokenPos=-1;}
if((tokenText==null)||(tokenPos==tokenText.Length)){return null;}
// Skips leading delimiters; if only delimiters remain, returns null.
tokenPos++;while((tokenPos<tokenText.Length)&&(delimiters.IndexOf(tokenText[tokenPos])>-1)){tokenPos++;}if(tokenPos==tokenText.Length){return null;}int start=tokenPos;
// tokenPos ends on the delimiter after the token, which the next call's increment steps past.
tokenPos++;while((tokenPos<tokenText.Length)&&(delimiters.IndexOf(tokenText[tokenPos])==-1)){
tokenPos++;}return tokenText.Substring(start,tokenPos-start);}}
