<?xml version="1.0" encoding="utf-8"?>
<!-- Stand-in for the phone's XAML markup compiler: writes the partial class of a .xaml's x:Class. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml">
  <xsl:output method="text" />
  <xsl:param name="uri" />
  <xsl:template match="/*">
    <xsl:value-of select="concat('namespace ', substring-before(@x:Class, '.'), ' { partial class ', substring-after(@x:Class, '.'), ' { ')" />
    <xsl:for-each select="//*[@x:Name]">
      <xsl:text>internal </xsl:text>
      <xsl:apply-templates select="." mode="type" />
      <xsl:value-of select="concat(' ', @x:Name, '; ')" />
    </xsl:for-each>
    <xsl:value-of select="concat('public void InitializeComponent() { System.Windows.Application.LoadComponent(this, new System.Uri(&quot;', $uri, '&quot;, System.UriKind.Relative)); ')" />
    <xsl:for-each select="//*[@x:Name]">
      <xsl:value-of select="concat('this.', @x:Name, ' = (')" />
      <xsl:apply-templates select="." mode="type" />
      <xsl:value-of select="concat(')this.FindName(&quot;', @x:Name, '&quot;); ')" />
    </xsl:for-each>
    <xsl:text>} } }</xsl:text>
  </xsl:template>
  <xsl:template match="*" mode="type">
    <xsl:choose>
      <xsl:when test="starts-with(namespace-uri(), 'clr-namespace:')">
        <xsl:value-of select="concat(substring-before(substring-after(namespace-uri(), 'clr-namespace:'), ';'), '.', local-name())" />
      </xsl:when>
      <xsl:otherwise>
        <xsl:value-of select="concat('System.Windows.Controls.', local-name())" />
      </xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
