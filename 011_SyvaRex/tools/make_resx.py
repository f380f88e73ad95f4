#!/usr/bin/env python3
"""Writes the .resx files of 011 (no .resx came with the code).

Keys are those the code reads: the strongly typed classes in src/Resources and
src/Properties, and the ComponentResourceManager keys each form's designer reads.
Pictures are blank placeholders (a light frame on a transparent ground), icons the
same as .ico; strings are plain values where the code's comments give them, else
short neutral text. Run from anywhere: python3 tools/make_resx.py
"""
import base64
import os
import re
import struct
import zlib
from xml.sax.saxutils import escape

SRC = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', 'src')

HEADER = '''<?xml version="1.0" encoding="utf-8"?>
<root>
  <resheader name="resmimetype"><value>text/microsoft-resx</value></resheader>
  <resheader name="version"><value>2.0</value></resheader>
  <resheader name="reader"><value>System.Resources.ResXResourceReader, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>
  <resheader name="writer"><value>System.Resources.ResXResourceWriter, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>
'''


def pixels(w, h):
    """RGBA rows of a blank placeholder: transparent with a light grey frame."""
    frame = (190, 190, 190, 255)
    clear = (0, 0, 0, 0)
    rows = []
    for y in range(h):
        row = []
        for x in range(w):
            row.append(frame if x in (0, w - 1) or y in (0, h - 1) else clear)
        rows.append(row)
    return rows


def png(w, h):
    raw = b''.join(b'\x00' + b''.join(bytes(p) for p in row) for row in pixels(w, h))

    def chunk(kind, data):
        return struct.pack('>I', len(data)) + kind + data + struct.pack('>I', zlib.crc32(kind + data) & 0xffffffff)
    return (b'\x89PNG\r\n\x1a\n' + chunk(b'IHDR', struct.pack('>IIBBBBB', w, h, 8, 6, 0, 0, 0))
            + chunk(b'IDAT', zlib.compress(raw)) + chunk(b'IEND', b''))


def ico(size=16):
    """A 32-bit BMP icon (the form Mono reads)."""
    rows = pixels(size, size)
    xor = b''.join(b''.join(bytes((p[2], p[1], p[0], p[3])) for p in row) for row in reversed(rows))
    mask = b'\x00' * (((size + 31) // 32) * 4 * size)
    info = struct.pack('<IiiHHIIiiII', 40, size, size * 2, 1, 32, 0, len(xor) + len(mask), 0, 0, 0, 0)
    image = info + xor + mask
    return struct.pack('<HHH', 0, 1, 1) + struct.pack('<BBBBHHII', size, size, 0, 0, 1, 32, len(image), 22) + image


def bmp24(w, h, color):
    """A 24-bit BMP as an image list stores it: bfSize counts the headers, biSizeImage the pixels."""
    row = bytes(color[::-1]) * w
    row += b'\0' * ((4 - len(row) % 4) % 4)
    pix = row * h
    return b'BM' + struct.pack('<IHHI', 54, 0, 0, 54) + struct.pack('<IiiHHIIiiII', 40, w, h, 1, 24, 0, len(pix), 0, 0, 0, 0) + pix


def image_list_stream(count, cx, cy):
    """The BinaryFormatter form of an ImageListStreamer holding count blank cx*cy images: member
    "Data" is 'MSFt' and the run-length coded image list (header, image strip, mask strip)."""
    columns = 4
    rows = (count + columns - 1) // columns
    header = struct.pack('<HHHHHHHIH', 0x4c49, 0x101, count, count, 4, cx, cy, 0xFFFFFFFF, 0x00FF) + struct.pack('<hhhh', -1, -1, -1, -1)
    data = header + bmp24(cx * columns, cy * rows, (255, 255, 255)) + bmp24(cx * columns, cy * rows, (0, 0, 0))
    coded = b'MSFt'
    i = 0
    while i < len(data):
        run = 1
        while i + run < len(data) and run < 255 and data[i + run] == data[i]:
            run += 1
        coded += bytes((run, data[i]))
        i += run

    def lps(value):
        raw = value.encode('utf-8')
        n = len(raw)
        out = b''
        while True:
            c = n & 0x7f
            n >>= 7
            out += bytes([c | (0x80 if n else 0)])
            if not n:
                return out + raw
    return (b'\x00' + struct.pack('<iiii', 1, -1, 1, 0)
            + b'\x0c' + struct.pack('<i', 2) + lps('System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089')
            + b'\x05' + struct.pack('<i', 1) + lps('System.Windows.Forms.ImageListStreamer') + struct.pack('<i', 1) + lps('Data')
            + bytes([7, 2]) + struct.pack('<i', 2)
            + b'\x09' + struct.pack('<i', 3)
            + b'\x0f' + struct.pack('<ii', 3, len(coded)) + bytes([2]) + coded
            + b'\x0b')


def streamer(name, count):
    return ('  <data name="%s" mimetype="application/x-microsoft.net.object.binary.base64">\n'
            '    <value>%s</value>\n  </data>\n' % (name, base64.b64encode(image_list_stream(count, 16, 16)).decode()))


def bitmap(name, w, h):
    return ('  <data name="%s" type="System.Drawing.Bitmap, System.Drawing" mimetype="application/x-microsoft.net.object.bytearray.base64">\n'
            '    <value>%s</value>\n  </data>\n' % (name, base64.b64encode(png(w, h)).decode()))


def icon(name):
    return ('  <data name="%s" type="System.Drawing.Icon, System.Drawing" mimetype="application/x-microsoft.net.object.bytearray.base64">\n'
            '    <value>%s</value>\n  </data>\n' % (name, base64.b64encode(ico()).decode()))


def blob(name, data):
    return ('  <data name="%s" type="System.Byte[], mscorlib">\n    <value>%s</value>\n  </data>\n'
            % (name, base64.b64encode(data).decode()))


def text(name, value):
    return '  <data name="%s" xml:space="preserve">\n    <value>%s</value>\n  </data>\n' % (name, escape(value))


def write(path, entries):
    with open(os.path.join(SRC, path), 'w', encoding='utf-8', newline='\r\n') as f:
        f.write(HEADER + ''.join(entries) + '</root>\n')


def members(path):
    """(type, name, comment value) of each static member of a strongly typed resource class."""
    source = open(os.path.join(SRC, path), encoding='utf-8-sig').read()
    found = []
    for m in re.finditer(r'(?:similar to ([^\n]*?)\.\n[^\n]*\n)?\s*internal static ([\w.\[\]]+) (\w+) \{\s*get \{\s*(?:object obj = )?'
                         r'(?:return )?ResourceManager\.Get', source):
        found.append((m.group(2), m.group(3), m.group(1)))
    return found


def words(name):
    """Short neutral text from a key: 'SaveAsProjectCaption' -> 'Save as project caption'."""
    parts = re.findall(r'[A-Z]?[a-z0-9]+|[A-Z]+(?![a-z])', name.replace('_', ' '))
    return ' '.join([parts[0].capitalize()] + [p.lower() for p in parts[1:]]) if parts else name


# Resources/Images: every key of SyvaRex.Resources.Images; tree icons 16x16, ribbon art 32x32.
entries = []
for kind, name, _ in members('Resources/SyvaRex.Resources.Images.cs'):
    if kind.endswith('Icon'):
        entries.append(icon(name))
    elif kind == 'byte[]':
        entries.append(blob(name, b'\x00' * 16))
    else:
        entries.append(bitmap(name, 16, 16) if name.startswith('Tree') else bitmap(name, 32, 32))
write('Resources/Images.resx', entries)

# Resources/TextResource: neutral text; the section names are the spine's captions.
TEXT = {
    'Inbound': 'Inbound', 'Outbound': 'Outbound', 'Outbounds': 'Outbounds', 'Scheduler': 'Scheduler',
    'Reports': 'Reports', 'Settings': 'Settings', 'Data': 'Data', 'Exit': 'Exit',
    'NotSaveExText': ' Changes on this page will not be saved.',
    'UnappliedChangesExitText': 'You have unapplied changes on this page. Do you want to exit and lose them?',
    'SaveNewProjectCaption': 'Save new project', 'SaveAsProjectCaption': 'Save project as',
    'useWizard': 'Do you want to use the wizard to create the new mailbox?',
    'checkBoxText': "Don't show this message again",
    'PopMongerSite': 'about:blank', 'MailerSite': 'about:blank', 'MercurySite': 'about:blank', 'Php_Site': 'about:blank',
}
entries = []
for _, name, _ in members('Resources/TextResource.Designer.cs'):
    entries.append(text(name, TEXT.get(name, words(name) + '.')))
write('Resources/TextResource.resx', entries)

# Resources/UrlHelp: help pages; the values the code's comments give, else the page's own name.
entries = []
for _, name, comment in members('Resources/UrlHelp.Designer.cs'):
    entries.append(text(name, comment if comment else re.sub('Page$', '', name)))
write('Resources/UrlHelp.resx', entries)

# Properties/Resources: the logo shown on the section pages.
write('Properties/Resources.resx', [bitmap('logo', 79, 101)])

# One .resx per form for the keys its designer reads.
write('MainForm.resx', [icon('$this.Icon'), bitmap('ribbonMain.ApplicationImage', 32, 32),
                        bitmap('applicationMenu1.ExitButtonImage', 16, 16), bitmap('applicationMenu1.OptionsButtonImage', 16, 16),
                        bitmap('applicationMenu2.ExitButtonImage', 16, 16), bitmap('applicationMenu2.OptionsButtonImage', 16, 16)])
write('PopMongerUI/InboundsWizardPage.resx', [text('label1.Text', 'The mailboxes of the project are listed below. To check mail from a new account')])
write('PopMonger/AddControl.resx', [bitmap('tlAddDelete.Image', 16, 16)])
write('PopMonger/FilterControl/FilterControl.resx', [bitmap('tlSearchArea.Image', 16, 16), bitmap('tlSearchType.Image', 16, 16)])
write('PopMonger/FilterControl/HelperTypes/CombineFilterControl.resx', [bitmap('tlDelete.Image', 16, 16), bitmap('tlOperation.Image', 16, 16)])
write('PopMonger/Actions/UpdateDataBaseControl.resx', [bitmap('tlValue.Image', 16, 16)])
write('PopMonger/Wizards/WizardsControls/WizardExcelControlUpdate.resx', [bitmap('tlValue.Image', 16, 16)])
write('MailerUI/Pages/EditMailWizardPage.resx', [streamer('toolboxImgList.ImageStream', 5)])
