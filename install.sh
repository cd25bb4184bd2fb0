#!/usr/bin/env bash
# Installs the Debian packages the build, the tests and the game need, and the mgcb-ffmpeg and
# mgcb-ffprobe commands the content builder runs its audio steps through. Run as root.
set -euo pipefail
apt-get update
DEBIAN_FRONTEND=noninteractive apt-get install -y xvfb xauth libsdl2-2.0-0 libgl1-mesa-dri \
    libopenal-dev libfreeimage-dev ffmpeg fonts-crosextra-carlito
ln -sf /usr/bin/ffmpeg /usr/local/bin/mgcb-ffmpeg
ln -sf /usr/bin/ffprobe /usr/local/bin/mgcb-ffprobe
