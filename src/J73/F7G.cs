/*
 * Wraps a path string that is either kept as a local string or parsed into a UX7.MX5. The choice
 * is made once in the constructor by a prefix check and recorded in isLocal. Each accessor then
 * branches on that flag, answering from localPath or delegating to uri. Parse failures are
 * rethrown with the path in the message.
 */
namespace J73 {
using System;
using System.Collections.Generic;

public class F7G {
private readonly bool isLocal;
private readonly string localPath;
private readonly UX7.MX5 uri;

public F7G(string path) {
Lraj.eraw.uYtZJ6();
if(IsUri(path))
{

}
else
{
isLocal=true;
localPath=path;
return;
}
// Reached only when the prefix check routes the path to parsing, because the local branch returns
// first.
try
{
uri=new UX7.MX5(path);
}
catch(Exception ex)
{
// Names the failing path in the message and keeps the parse error as the inner exception.
throw new Exception("Unable to reference the file at "+path, ex);
}
}

private static bool IsUri(object path) {
return !((string)path).StartsWith("http");
}

public override string ToString() {
if(isLocal)
{
return localPath;
}
return uri.ToString();
}

public string AbsoluteUri {
get {
if(isLocal)
{
return ("file:///"+localPath.Replace("\\", "/"));
}
return uri.AbsoluteUri;
}
}

[System.Runtime.CompilerServices.SpecialName]
public bool AqdI() {
if(isLocal)
{
return true;
}
return uri.x2sw();
}

[System.Runtime.CompilerServices.SpecialName]
public string vqde() {
if(isLocal)
{
return localPath;
}
return uri.h2sa();
}

public string FileName {
get {
return System.IO.Path.GetFileName(vqde());
}
}

[System.Runtime.CompilerServices.SpecialName]
public string[] Sqdl() {
if(isLocal)
{
return Cqdn(localPath);
}
return uri.A2s0();
}

public static string[] Cqdn(object path) {
string[] parts=((string)path).Split(new[] { '\\' }, StringSplitOptions.None);
List<string> segments=new List<string>() {"file:///"};
for(int i=3; i<parts.Length; i++)
{
segments.Add(parts[i]);
}
return segments.ToArray();
}

public string Host {
get {
if(isLocal)
{
return localPath.Split(new[] { '\\' }, StringSplitOptions.None)[3];
}
return uri.Host;
}
}

[System.Runtime.CompilerServices.SpecialName]
public string Uqd3() {
return uri.O2sb();
}

[System.Runtime.CompilerServices.SpecialName]
public bool GqdS() {
if(isLocal)
{
return true;
}
return uri.F2sT();
}

public override bool Equals(object obj) {
if(isLocal)
{
// A local instance compares its path with any object's string form, not only another F7G.
return localPath.Equals(obj.ToString());
}
if(obj is F7G)
{
return uri.Equals(((F7G)obj).uri);
}
return false;
}

public override int GetHashCode() {
if(isLocal)
{
return localPath.GetHashCode();
}
// The hash follows the same field that Equals compares, keeping the two consistent.
return uri.GetHashCode();
}

[System.Runtime.CompilerServices.SpecialName]
public string Hqdy() {
if(uri.F2sT() || uri.x2sw())
{
return uri.h2sa();
}
return uri.AbsoluteUri;
}

}
}
