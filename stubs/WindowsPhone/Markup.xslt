<?xml version="1.0"?>
<!-- Stand-in for the Windows Phone SDK's markup compile: writes the partial class of one .xaml file. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml">
  <xsl:output method="text"/>
  <xsl:param name="Uri"/>
  <xsl:param name="Class"/>

  <xsl:template name="type">
    <xsl:variable name="ns" select="namespace-uri()"/>
    <xsl:text>global::</xsl:text>
    <xsl:choose>
      <xsl:when test="starts-with($ns, 'clr-namespace:')">
        <xsl:value-of select="substring-before(concat(substring-after($ns, 'clr-namespace:'), ';'), ';')"/>
      </xsl:when>
      <xsl:when test="local-name() = 'Application'">System.Windows</xsl:when>
      <xsl:otherwise>System.Windows.Controls</xsl:otherwise>
    </xsl:choose>
    <xsl:value-of select="concat('.', local-name())"/>
  </xsl:template>

  <xsl:template match="/*">
    <xsl:text>// Generated from the .xaml file by the markup compile stand-in.&#10;namespace </xsl:text>
    <xsl:value-of select="substring(@x:Class, 1, string-length(@x:Class) - string-length($Class) - 1)"/>
    <xsl:text>&#10;{&#10;    public partial class </xsl:text>
    <xsl:value-of select="$Class"/>
    <xsl:text> : </xsl:text>
    <xsl:call-template name="type"/>
    <xsl:text>&#10;    {&#10;</xsl:text>
    <xsl:for-each select="//*[@x:Name]">
      <xsl:text>        internal </xsl:text>
      <xsl:call-template name="type"/>
      <xsl:value-of select="concat(' ', @x:Name, ';&#10;')"/>
    </xsl:for-each>
    <xsl:text>        private bool _contentLoaded;&#10;&#10;        public void InitializeComponent()&#10;        {&#10;</xsl:text>
    <xsl:text>            if (_contentLoaded) return;&#10;            _contentLoaded = true;&#10;</xsl:text>
    <xsl:value-of select="concat('            global::System.Windows.Application.LoadComponent(this, new global::System.Uri(&quot;', $Uri, '&quot;, global::System.UriKind.Relative));&#10;')"/>
    <xsl:for-each select="//*[@x:Name]">
      <xsl:value-of select="concat('            this.', @x:Name, ' = (')"/>
      <xsl:call-template name="type"/>
      <xsl:value-of select="concat(')this.FindName(&quot;', @x:Name, '&quot;);&#10;')"/>
    </xsl:for-each>
    <xsl:text>        }&#10;    }&#10;}&#10;</xsl:text>
  </xsl:template>
</xsl:stylesheet>
