<?xml version="1.0" encoding="utf-8"?>
<!-- Export template of the MS device (QTOF) for the method export: its set-point values, under the device's name. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" omit-xml-declaration="yes" indent="yes" />
  <xsl:param name="Device" />
  <xsl:template match="/*">
    <xsl:element name="{$Device}">
      <xsl:copy-of select="*" />
    </xsl:element>
  </xsl:template>
</xsl:stylesheet>
